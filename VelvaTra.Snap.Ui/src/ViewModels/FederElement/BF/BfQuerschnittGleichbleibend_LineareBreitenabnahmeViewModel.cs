/*
 * View model for a bending spring of constant cross-section whose width decreases linearly. The
 * width at the hook is an editable input, and the width at the clamping point is a read-only
 * value. That read-only value is re-raised after each results update and after project-data
 * updates that report a cross-section change. Init must follow construction to set up input
 * validation.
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
	public class BfQuerschnittGleichbleibend_LineareBreitenabnahmeViewModel : BiegefederViewModel<BfQSchnittGestaltGleichbleibend_LineareBreitenabnahme>
	{
		public BfQuerschnittGleichbleibend_LineareBreitenabnahmeViewModel(BfQSchnittGestaltGleichbleibend_LineareBreitenabnahme federElement, CalculationParameters calculationParameters) 
			: base(federElement, calculationParameters)
		{
		}

		[ReadOnlyProperty]
		public double? BreitAnEinspannstelle => FederElement.BreitAnEinspannstelle;

		public double? BreiteAmHaken
		{
			get => FederElement.BreiteAmHaken;
			set
			{
				// Stored without a demo-version check, and only this property is notified.
				// BreitAnEinspannstelle refreshes with the next results or cross-section update.
				FederElement.BreiteAmHaken = value;
				OnPropertyChanged(nameof(BreiteAmHaken));
			}
		}

		public void Init()
		{
			CreateInputValidInstance_RegisterForInvalidInfo();
			OnInvalidInfo += invalidInfo => HandleTheInvalidInfo(invalidInfo);
		}

		/// <summary>
		/// Adds the clamping-point width to the shared list, so every refresh path updates it
		/// together with the results.
		/// </summary>
		protected override void CallPropertyChangedEventsForReadOnlyProperties()
		{
			base.CallPropertyChangedEventsForReadOnlyProperties();
			OnPropertyChanged(nameof(BreitAnEinspannstelle));
		}

		protected override void OnProjectDataUpdated(Dex_ProjectDataUpdated payload)
		{
			base.OnProjectDataUpdated(payload);
			// The type test is exact, so a payload naming a class derived from QuerschnittBase
			// does not trigger the refresh.
			if (payload.TypeOfChangedData == typeof(QuerschnittBase))
			{
				CallPropertyChangedEventsForReadOnlyProperties();
			}
		}

		protected override void OnResultsChanged(Dex_Project2Results valueTuple)
		{
			base.OnResultsChanged(valueTuple);
			CallPropertyChangedEventsForReadOnlyProperties();
		}
	}
}
