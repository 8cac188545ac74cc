/*
 * View model for the closed ball snap. It binds ball diameter, inner and outer radius and opening
 * height straight to the element, and it exposes the joining or release angle as a calculated
 * result rather than an input. Material values are copied from the element at construction, and
 * Init attaches input validation. Each results change re-raises the result properties together
 * with the strain brush and the invalid info, so the view refreshes.
 */
using System.Linq;
using Telvibex.Common;
using VelvaTra.Shared.Common;
using VelvaTra.Snap.Domain.Calculations;
using VelvaTra.Snap.Domain.DataExchange;
using static VelvaTra.Snap.Domain.Definitions;
using VelvaTra.Snap.Domain.FederElement;
using VelvaTra.Snap.Validation;
using Xceed.Wpf.Toolkit;

namespace VelvaTra.Snap.Ui.ViewModels.FederElement.KugelSnap {
	public class KugelSnapViewModel : BaseFederElementeViewModel<KugelGeschlossen>
	{
		#region Construction
		public KugelSnapViewModel(KugelGeschlossen federElement, CalculationParameters calculationParameters) : base(federElement, calculationParameters)
		{
			// The element is stored before the material values are read through FederElement, so
			// those reads see the element passed in.
			this.FederElement = federElement;
			this.SekantenEModul = federElement?.SekantenEModul;
			this.ReibungsKoeffizient = this.FederElement?.ReibungsKoeffizient;
			this.ZulässigeDehnungProzent = this.FederElement?.ZulässigeDehnung;
			this.QuerkontraktionsZahl = this.FederElement?.QuerkontraktionsZahl;
		}
		#endregion

		#region Public Methods
		public override void SetTypeOfWerkstoffKombination(ETypeOfWerkstoffKombination? typeOfWerkstoffKombination)
		{
			base.SetTypeOfWerkstoffKombination(typeOfWerkstoffKombination);
			// QuerkontraktionsZahl reads the element directly, so raising it after the base call
			// lets bindings show the element's current value.
			this.NotifyPropertiesChanged(nameof(this.QuerkontraktionsZahl));
		}

		public double? AussenRadius {
			get { return this.FederElement.AussenRadius; }
			set
			{
				this.FederElement.AussenRadius = value;
				this.OnPropertyChanged(nameof(this.AussenRadius));
			}
		}

		/// <summary>
		/// Matched by exact result name. The value is null when Results is null or the entry is
		/// missing, and a duplicate name makes SingleOrDefault throw.
		/// </summary>
		[ReadOnlyProperty()]
		public double? FügeBzwLösewinkel => this.Results?.SingleOrDefault(m => m.Name == "FügeBzwLöseWinkel")?.ValueVon as double?;

		[ReadOnlyProperty()]
		public double? FügeKraft => this.Results?.SingleOrDefault(m => m.Name == "Fügekraft")?.ValueVon as double?;

		public double? InnenRadius {
			get { return this.FederElement.InnenRadius; }
			set
			{
				this.FederElement.InnenRadius = value;
				this.OnPropertyChanged(nameof(this.InnenRadius));
			}
		}

		public double? KugelDurchmesser {
			get { return this.FederElement.KugelDurchmesser; }
			set
			{
				this.FederElement.KugelDurchmesser = value;
				this.OnPropertyChanged(nameof(this.KugelDurchmesser));
			}
		}

		[ReadOnlyProperty()]
		public double? LöseKraft => this.Results?.SingleOrDefault(m => m.Name == "Lösekraft")?.ValueVon as double?;

		/// <summary>
		/// Reads the same result entry as the torsion models' MaximaleRandfaserDehnung, under a
		/// different property name.
		/// </summary>
		[ReadOnlyProperty()]
		public double? MaximaleDehnung => this.Results?.SingleOrDefault(m => m.Name == "MaxRandfaserDehnung %")?.ValueVon as double?;

		public double? ÖffnungsHöhe {
			get { return this.FederElement.ÖffnungsHöhe; }
			set
			{
				this.FederElement.ÖffnungsHöhe = value;
				this.OnPropertyChanged(nameof(this.ÖffnungsHöhe));
			}
		}

		public double? QuerkontraktionsZahl {
			get { return this.FederElement.QuerkontraktionsZahl; }
			set
			{
				this.FederElement.QuerkontraktionsZahl = value;
				this.OnPropertyChanged(nameof(this.QuerkontraktionsZahl));
			}
		}
		#endregion

		#region Public Methods
		public void Init()
		{
			this.InputValidationObject = BaseFederElementInputValidation.CreateInputValidationInstance(this.FederElement);
			this.InputValidationObject.OnInvalidInfo += invalidInfo => {
				this.HandleTheInvalidInfo(invalidInfo);
			};
		}
		#endregion

		#region Protected Methods
		protected override void CallPropertyChangedEventsForReadOnlyProperties()
		{
			// This override does not call the base version, so only the names listed here are
			// raised, including the base's MaximaleRandfaserDehnungResultBrush. A new result
			// property must be added here to refresh.
			this.OnPropertyChanged(nameof(this.MaximaleRandfaserDehnungResultBrush));
			this.OnPropertyChanged(nameof(this.MaximaleDehnung));
			this.OnPropertyChanged(nameof(this.FügeBzwLösewinkel));
			this.OnPropertyChanged(nameof(this.FügeKraft));
			this.OnPropertyChanged(nameof(this.LöseKraft));
			this.OnPropertyChanged(nameof(this.InvalidInfo));
		}

		protected override void OnResultsChanged(Dex_Project2Results valueTuple)
		{
			base.OnResultsChanged(valueTuple);
			this.CallPropertyChangedEventsForReadOnlyProperties();
		}
		#endregion
	}
}
