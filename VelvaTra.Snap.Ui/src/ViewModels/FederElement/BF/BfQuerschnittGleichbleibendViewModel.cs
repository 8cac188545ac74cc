/*
 * View model for a bending spring of constant cross-section. Beyond the shared bending-spring view
 * model, it only sets up validation and refreshes all read-only properties when results change.
 * Init creates the validator; its notices and this view model's own OnInvalidInfo event both lead
 * to HandleTheInvalidInfo.
 */
using Telvibex.Common;
using Telvibex.VelvaTra.Logic;
using Telvibex.PrismEvents;
using Telvibex.PrismServices;
using Telvibex.Common.Logics;
using Telvibex.Common.Wpf;
using Prism.Events;
using VelvaTra.Shared.Common;
using VelvaTra.Snap.Domain;
using VelvaTra.Snap.Domain.FederElement;
using VelvaTra.Snap.Domain.Querschnitte;
using static VelvaTra.Snap.Domain.Definitions;
using VelvaTra.Snap.Prism;
using VelvaTra.Snap.Domain.Calculations;
using VelvaTra.Language.Properties;
using VelvaTra.Snap.Validation;
using Telvibex.Common.Language;
using System.Windows;
using Telvibex.Common.Wpf.Applications;
using Telvibex.VelvaTra.Project;
using VelvaTra.Snap.Domain.DataExchange;
using Telvibex.Common.App.UI;

namespace VelvaTra.Snap.Ui.ViewModels.FederElement.BF
{
	public class BfQuerschnittGleichbleibendViewModel : BiegefederViewModel<BfQuerschnittGleichbleibend>
	{
		public BfQuerschnittGleichbleibendViewModel(BfQuerschnittGleichbleibend federElement, CalculationParameters calculationParameters) 
			: base(federElement, calculationParameters)
		{
		}

		public void Init()
		{
			CreateInputValidInstance_RegisterForInvalidInfo();
			OnInvalidInfo += invalidInfo => HandleTheInvalidInfo(invalidInfo);
		}

		/// <summary>
		/// BiegefederViewModel's override raises only the result brush beyond its own base call.
		/// The full read-only list is therefore raised here, so the forces, strain and tilt-safety
		/// text update.
		/// </summary>
		protected override void OnResultsChanged(Dex_Project2Results valueTuple)
		{
			base.OnResultsChanged(valueTuple);
			CallPropertyChangedEventsForReadOnlyProperties();
		}
	}
}
