/*
 * View model for a curved bending spring of constant cross-section. The arc angle and the radius
 * are editable inputs written straight into the spring element, and the height at the clamping
 * point is shown as a read-only value. Init must be called after construction: it creates the
 * input validation and routes invalid-input notices to HandleTheInvalidInfo.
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
	public class BfGekrümmtQuerschnittGleichbleibendViewModel : BiegefederViewModel<BfQuerschnittGleichbleibendGekrümmt>
	{
		public BfGekrümmtQuerschnittGleichbleibendViewModel(BfQuerschnittGleichbleibendGekrümmt federElement, CalculationParameters calculationParameters) 
			: base(federElement, calculationParameters)
		{
		}

		public double? BogenWinkel 
		{
			get => FederElement.BogenWinkel;
			// Stores the value as given, with no demo-version check, and notifies only this
			// property.
			set
			{
				FederElement.BogenWinkel = value;
				OnPropertyChanged(nameof(BogenWinkel));
			}  
		}

		[ReadOnlyProperty]
		public double? HöheAnEinspannstelle => FederElement.HöheAnEinspannstelle;

		public double? Radius
		{
			get => FederElement.Radius;
			set
			{
				FederElement.Radius = value;
				OnPropertyChanged(nameof(Radius));
			}
		}

		public void Init()
		{
			CreateInputValidInstance_RegisterForInvalidInfo();
			OnInvalidInfo += invalidInfo => HandleTheInvalidInfo(invalidInfo);
		}

		/// <summary>
		/// This class keeps the base list of read-only notifications, which lacks
		/// HöheAnEinspannstelle. That property is therefore raised here separately after the shared
		/// ones on every results update.
		/// </summary>
		protected override void OnResultsChanged(Dex_Project2Results valueTuple)
		{
			base.OnResultsChanged(valueTuple);
			CallPropertyChangedEventsForReadOnlyProperties();
			OnPropertyChanged(nameof(HöheAnEinspannstelle));
		}
	}
}
