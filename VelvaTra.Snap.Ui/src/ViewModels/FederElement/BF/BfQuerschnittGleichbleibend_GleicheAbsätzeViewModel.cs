/*
 * View model for a bending spring of constant cross-section built with equal steps. The step count
 * is an editable input. Step width and step height are derived by dividing the rocker length and
 * the clamping-point height by that count. The extended notification list raises these derived
 * values on each results update, and the count setter raises them directly.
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
	public class BfQuerschnittGleichbleibend_GleicheAbsätzeViewModel : BiegefederViewModel<BfQSchnittGestaltGleichbleibend_GleicheAbsätze>
	{
		public BfQuerschnittGleichbleibend_GleicheAbsätzeViewModel(BfQSchnittGestaltGleichbleibend_GleicheAbsätze federElement, CalculationParameters calculationParameters) 
			: base(federElement, calculationParameters)
		{
		}

		/// <summary>
		/// Null unless the rocker length is set and there are at least two steps. For example, 12
		/// mm over 3 steps gives 4 mm.
		/// </summary>
		[ReadOnlyProperty]
		public double? AbsatzBreite => (FederElement?.RastWippLänge == null || AnzahlAbsätze == null || AnzahlAbsätze <= 1) 
										? null 
										: FederElement.RastWippLänge.Value / (double?)AnzahlAbsätze;

		/// <summary>
		/// Same rule for the height: 6 mm at the clamping point over 3 steps gives 2 mm, while one
		/// step or none gives null.
		/// </summary>
		[ReadOnlyProperty]
		public double? AbsatzHöhe => (HöheAnEinspannstelle == null || AnzahlAbsätze == null || AnzahlAbsätze <= 1) 
										? null 
										: HöheAnEinspannstelle.Value / (double?)AnzahlAbsätze;

		[ReadOnlyProperty]
		public string AbsatzhöheUndLängeAsText => string.Format(Resources.Absatzhöhe__0N3_mm__Absatzlänge__1N3_mm, AbsatzHöhe, AbsatzBreite);

		public int? AnzahlAbsätze
		{
			get => FederElement.AnzahlAbsätze;
			set
			{
				// The derived values are raised right here because they depend on the count.
				// Otherwise they would show stale values until the next results update.
				FederElement.AnzahlAbsätze = value;
				OnPropertyChanged(nameof(AnzahlAbsätze));
				OnPropertyChanged(nameof(AbsatzBreite));
				OnPropertyChanged(nameof(AbsatzHöhe));
				OnPropertyChanged(nameof(AbsatzhöheUndLängeAsText));
			}
		}

		[ReadOnlyProperty]
		public double? HöheAnEinspannstelle => FederElement.HöheAnEinspannstelle;

		public void Init()
		{
			CreateInputValidInstance_RegisterForInvalidInfo();
			OnInvalidInfo += invalidInfo => HandleTheInvalidInfo(invalidInfo);
		}

		protected override void CallPropertyChangedEventsForReadOnlyProperties()
		{
			base.CallPropertyChangedEventsForReadOnlyProperties();
			OnPropertyChanged(nameof(HöheAnEinspannstelle));
			OnPropertyChanged(nameof(AbsatzBreite));
			OnPropertyChanged(nameof(AbsatzHöhe));
			OnPropertyChanged(nameof(AbsatzhöheUndLängeAsText));
		}

		protected override void OnResultsChanged(Dex_Project2Results valueTuple)
		{
			base.OnResultsChanged(valueTuple);
			CallPropertyChangedEventsForReadOnlyProperties();
		}
	}
}
