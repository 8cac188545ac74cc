/*
 * View model for an angled bending spring of constant cross-section. The leg length is an editable
 * input written into the spring element, and the height at the clamping point is a read-only
 * value. Init must follow construction to create the validator and route invalid-input notices to
 * HandleTheInvalidInfo.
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
	public class BfAbgewinkeltQuerschnittGleichbleibendViewModel : BiegefederViewModel<BfQuerschnittGleichbleibend90GradAbgewinkelt>
	{
		public BfAbgewinkeltQuerschnittGleichbleibendViewModel(BfQuerschnittGleichbleibend90GradAbgewinkelt federElement, CalculationParameters calculationParameters) 
			: base(federElement, calculationParameters)
		{
		}

		[ReadOnlyProperty]
		public double? HöheAnEinspannstelle => FederElement.HöheAnEinspannstelle;

		public double? Schenkellänge
		{
			get => FederElement.Schenkellänge;
			set
			{
				// Written without a demo-version check; only this property is notified.
				FederElement.Schenkellänge = value;
				OnPropertyChanged(nameof(Schenkellänge));
			}
		}

		/// <summary>
		/// Both handlers lead to HandleTheInvalidInfo: one for the validator's notices and one for
		/// this view model's own OnInvalidInfo event.
		/// </summary>
		public void Init()
		{
			CreateInputValidInstance_RegisterForInvalidInfo();
			OnInvalidInfo += invalidInfo => HandleTheInvalidInfo(invalidInfo);
		}

		/// <summary>
		/// The base notification list lacks HöheAnEinspannstelle. It is therefore raised here,
		/// after the shared read-only properties, on every results update.
		/// </summary>
		protected override void OnResultsChanged(Dex_Project2Results valueTuple)
		{
			base.OnResultsChanged(valueTuple);
			CallPropertyChangedEventsForReadOnlyProperties();
			OnPropertyChanged(nameof(HöheAnEinspannstelle));
		}
	}
}
