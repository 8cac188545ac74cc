/*
 * Shared base for the one- and two-sided torsion snap view models. At construction it pulls the
 * material values from the torsion element. It reads and writes QuerkontraktionsZahl straight on
 * the element, and it turns named entries of the calculated Results into read-only properties.
 * Derived classes call CallPropertyChangedEventsForReadOnlyProperties after each results change,
 * so a result property added here must also be raised there, or its binding keeps showing the old
 * value.
 */
using System.Linq;
using Telvibex.Common;
using VelvaTra.Shared.Common;
using VelvaTra.Snap.Domain.Calculations;
using VelvaTra.Snap.Domain.DataExchange;
using static VelvaTra.Snap.Domain.Definitions;
using VelvaTra.Snap.Domain.FederElement;
using Xceed.Wpf.Toolkit;

namespace VelvaTra.Snap.Ui.ViewModels.FederElement.TF {
	public abstract class BaseTfViewModel<TFederElement> : BaseFederElementeViewModel<TFederElement>
	where TFederElement : TorsionBase
	{
		#region Construction
		/// <summary>
		/// Each value is read from the element and assigned through this view model's setters; for
		/// QuerkontraktionsZahl this writes the same value back to the element and raises
		/// PropertyChanged.
		/// </summary>
		public BaseTfViewModel(TFederElement federElement, CalculationParameters calculationParameters) : base(federElement, calculationParameters)
		{
			this.SekantenEModul = ((TorsionBase) federElement)?.SekantenEModul;
			this.ReibungsKoeffizient = this.FederElement?.ReibungsKoeffizient;
			this.QuerkontraktionsZahl = this.FederElement?.QuerkontraktionsZahl;
			this.ZulässigeDehnungProzent = this.FederElement?.ZulässigeDehnung;
		}
		#endregion

		#region Public Methods
		public override void SetTypeOfWerkstoffKombination(ETypeOfWerkstoffKombination? typeOfWerkstoffKombination)
		{
			base.SetTypeOfWerkstoffKombination(typeOfWerkstoffKombination);
			// QuerkontraktionsZahl has no backing field here, so raising it after the base call
			// makes bindings reread whatever the element holds at that point.
			this.NotifyPropertiesChanged(nameof(this.QuerkontraktionsZahl));
		}
		#endregion

		#region Properties
		/// <summary>
		/// Results are matched by exact name, so the string must equal the calculation's entry
		/// character for character. A null Results or a missing entry gives null, and two entries
		/// with the same name make SingleOrDefault throw.
		/// </summary>
		[ReadOnlyProperty()]
		public double? AuslenkkraftKippbewegung => this.Results?.SingleOrDefault(m => m.Name == "AuslenkkraftFürKippbewegung")?.ValueVon as double?;

		[ReadOnlyProperty()]
		public double? FügeKraft => this.Results?.SingleOrDefault(m => m.Name == "Fügekraft")?.ValueVon as double?;

		[ReadOnlyProperty()]
		public double? LöseKraft => this.Results?.SingleOrDefault(m => m.Name == "Lösekraft")?.ValueVon as double?;

		[ReadOnlyProperty()]
		public double? MaximaleRandfaserDehnung => this.Results?.SingleOrDefault(m => m.Name == "MaxRandfaserDehnung %")?.ValueVon as double?;

		[ReadOnlyProperty()]
		public virtual string ParametersInfo => null;

		public double? QuerkontraktionsZahl {
			get { return this.FederElement?.QuerkontraktionsZahl; }
			set
			{
				this.FederElement.QuerkontraktionsZahl = value;
				this.OnPropertyChanged(nameof(this.QuerkontraktionsZahl));
			}
		}

		[ReadOnlyProperty()]
		public virtual string QuerschnittBezeichnung => null;

		[ReadOnlyProperty()]
		public double? TorsionsKippmoment => this.Results?.SingleOrDefault(m => m.Name == "Torsions-Kippmoment")?.ValueVon as double?;

		protected override void CallPropertyChangedEventsForReadOnlyProperties()
		{
			base.CallPropertyChangedEventsForReadOnlyProperties();

			this.OnPropertyChanged(nameof(this.MaximaleRandfaserDehnung));
			this.OnPropertyChanged(nameof(this.AuslenkkraftKippbewegung));
			this.OnPropertyChanged(nameof(this.FügeKraft));
			this.OnPropertyChanged(nameof(this.LöseKraft));
			this.OnPropertyChanged(nameof(this.QuerschnittBezeichnung));
			this.OnPropertyChanged(nameof(this.ParametersInfo));
			this.OnPropertyChanged(nameof(this.TorsionsKippmoment));
			this.OnPropertyChanged(nameof(this.InvalidInfo));
		}
		#endregion
	}
}
