/*
 * Generic bending-spring view model shared by every bending-spring shape. It maps the spring
 * count, joining and release angles, snap height and rocker length onto the spring element and its
 * latch element. It also derives the cross-section label, the parameter text and the tilt-safety
 * figure. Results arrive through ResultsUpdateEvent, which the constructor subscribes to. Input
 * validation exists only after a derived Init calls
 * CreateInputValidInstance_RegisterForInvalidInfo.
 */
using System;
using System.Linq;
using Telvibex.Common;
using Telvibex.PrismEvents;
using Telvibex.PrismServices;
using Telvibex.Common.Logics;
using Telvibex.VelvaTra.Project;
using Telvibex.Common.Language;
using Prism.Events;
using VelvaTra.Language.Properties;
using VelvaTra.Shared.Common;
using VelvaTra.Snap.Domain.Calculations;
using VelvaTra.Snap.Domain.DataExchange;
using static VelvaTra.Snap.Domain.Definitions;
using VelvaTra.Snap.Domain.FederElement;
using VelvaTra.Snap.Domain.Querschnitte;
using VelvaTra.Snap.Prism;
using VelvaTra.Snap.Validation;
using VelvaTra.Shared.Wpf;
using Telvibex.Common.Wpf.Applications;
using System.Windows;
using VelvaTra.Snap.Domain;
using Xceed.Wpf.Toolkit;
using System.Windows.Media;

namespace VelvaTra.Snap.Ui.ViewModels.FederElement.BF
{
	public class BiegefederViewModel<TFederElement> : BaseBiegefederViewModel<TFederElement>
		where TFederElement : BiegeFeder
	{
		/// <summary>
		/// Tilt-safety factor cached by the KippsicherheitsInfo_RechteckQuerschnitt getter and read
		/// by KippsicherheitResultBrush. It keeps its old value when that getter returns null
		/// early.
		/// </summary>
		private double? _kippSicherheitsFaktor;

		public BiegefederViewModel(TFederElement federElement, CalculationParameters calculationParameters) : base(federElement, calculationParameters)
		{
			PrismServiceManager.Instance.Resolve<IEventAggregator>().GetEvent<ResultsUpdateEvent>()?.Subscribe(OnResultsChanged);
		}
															  
		public int? AnzahlFederelemente 
		{
			get => FederElement.AnzahlFederelemente;
			set
			{
				FederElement.AnzahlFederelemente = value;
				OnPropertyChanged(nameof(AnzahlFederelemente));
			}
		}

		public override double? FügeWinkel
		{
			get => FederElement.RastElement.FügeWinkel;
			set
			{
				FederElement.RastElement.FügeWinkel = value;
				OnPropertyChanged(nameof(FügeWinkel));
			}
		}

		[ReadOnlyProperty]
		public override bool? HaveToShowKippsicherheitsInfo => HaveToShowTheKippsicherheitsInfo(FederElement);

		/// <summary>
		/// Black when no factor is cached or the factor exceeds 1, and Crimson at exactly 1 or
		/// below. For example, 1.33 gives Black and 0.8 gives Crimson.
		/// </summary>
		[ReadOnlyProperty]
		public override Brush KippsicherheitResultBrush =>
				!_kippSicherheitsFaktor.HasValue ? Brushes.Black :
				_kippSicherheitsFaktor.Value > 1 ? Brushes.Black :
				Brushes.Crimson;

		[ReadOnlyProperty]
		public override string KippsicherheitsInfo_RechteckQuerschnitt
		{
			get
			{
				// Only straight springs get a figure. Dividing the critical compression by 0.01
				// scales it by 100 to match the strain result stored under a percent name. For
				// example, 0.02 becomes 2; with 1.5 present the factor is 1.33, shown as 1.3.
				if (FederElement is GeradeBiegeFeder m)
				{
					var sZulässigeStauchung = m.KritischeRandfaserStauchung();
					var sVorhandeneStauchung = Result.GetValue<double?>(Results.ToList(), "MaxRandfaserDehnung %");
					if (sZulässigeStauchung == null || sVorhandeneStauchung == null)
					{
						return null;
					}

					_kippSicherheitsFaktor = (sZulässigeStauchung.Value / 0.01) / sVorhandeneStauchung.Value;
					return $"{Resources.Sicherheitsfaktor} = {_kippSicherheitsFaktor:0.#}";
				}
				return null;
			}
		}

		public override double? LöseWinkel
		{
			get => FederElement.RastElement.LöseWinkel;
			set
			{
				FederElement.RastElement.LöseWinkel = value;
				OnPropertyChanged(nameof(LöseWinkel));
			}
		}

		public override bool LöseWinkelIsReadOnly
		{
			get
			{
				// Returns true only when the latch type is Rasthaken. A
				// missing element or latch element gives false.
				var m = (FederElementBase)FederElement;
				if (m == null)
				{
					return false;
				}

				return m.RastElement?.TypeOfRastelement == ETypeOfRastelement.Rasthaken;
			}
		}

		[ReadOnlyProperty]
		public override string ParametersInfo => FederElement?.Querschnitt?.GetParameterInfos();

		[ReadOnlyProperty]
		public override string QuerschnittBezeichnung => (FederElement?.Querschnitt?.TypeOfQuerschnitt).GetTypeOfQuerschnittAsReadableText();

		public double? RastWippLänge
		{
			// Only a GeradeBiegeFeder carries this length. For other shapes the getter returns
			// null, and the setter drops the value without notifying.
			get
			{
				if (FederElement is GeradeBiegeFeder m)
				{
					return m.RastWippLänge;
				}
				return null;
			}
			set
			{
				if (FederElement is GeradeBiegeFeder m)
				{
					m.RastWippLänge = value;
					OnPropertyChanged(nameof(RastWippLänge));
				}
			}
		}

		public double? SchnappHöhe
		{
			get => FederElement.SchnappHöhe;
			set
			{
				// The value is stored only when the demo-version check accepts it. The change is
				// raised either way, so the view replaces a rejected entry with the stored value.
				if (CheckDemoVersionValuesAndResetIt(nameof(SchnappHöhe), value) == true)
				{
					FederElement.SchnappHöhe = value;
				}
				OnPropertyChanged(nameof(SchnappHöhe));
			}
		}

		[ReadOnlyProperty]
		public override string TypeOfRastelementAsText => (FederElement?.RastElement?.TypeOfRastelement).GetTypeOfRastelementAsReadableText();

		public override string ÜblicherFügeBzwLösewinkelAsText => FederElement?.GetÜblicherFügeBzwLösewinkelAsText();


		public override void OnResetDataWeilDemoVersion(object obj)
		{
			base.OnResetDataWeilDemoVersion(obj);
			// Raised after the base reset so the view re-reads the snap height.
			OnPropertyChanged(nameof(SchnappHöhe));
		}

		/// <summary>
		/// Re-raises every computed display property in one go. Derived classes extend this list,
		/// and their OnResultsChanged overrides call it.
		/// </summary>
		protected override void CallPropertyChangedEventsForReadOnlyProperties()
		{
			base.CallPropertyChangedEventsForReadOnlyProperties();
			OnPropertyChanged(nameof(HaveToShowKippsicherheitsInfo));
			OnPropertyChanged(nameof(KippsicherheitsInfo_RechteckQuerschnitt));
			OnPropertyChanged(nameof(MaximaleRandfaserDehnung));
			OnPropertyChanged(nameof(FügeKraft));
			OnPropertyChanged(nameof(LöseKraft));
			OnPropertyChanged(nameof(QuerschnittBezeichnung));
			OnPropertyChanged(nameof(ParametersInfo));
			OnPropertyChanged(nameof(InvalidInfo));
		}

		protected void CreateInputValidInstance_RegisterForInvalidInfo()
		{
			// Builds a validator for the current spring element and forwards its invalid-input
			// notices to HandleTheInvalidInfo. Each call assigns a new validator.
			InputValidationObject = BaseFederElementInputValidation.CreateInputValidationInstance(FederElement);
			InputValidationObject.OnInvalidInfo += invalidInfo => HandleTheInvalidInfo(invalidInfo);
		}

		protected override void OnResultsChanged(Dex_Project2Results valueTuple)
		{
			base.OnResultsChanged(valueTuple);
			_ = KippsicherheitsInfo_RechteckQuerschnitt;
			OnPropertyChanged(nameof(KippsicherheitResultBrush));				// Unbedingt notwendig zur Anzeige der Farben !
		}
	}
}
