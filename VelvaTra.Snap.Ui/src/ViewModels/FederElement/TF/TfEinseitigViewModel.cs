/*
 * View model for the one-sided torsion snap. It exposes the element's geometry and snap angles for
 * two-way binding, checks SchnappHöhe against the demo limits before storing it, and fills the
 * base's virtual text properties from the element's cross-section and snap element. Init must be
 * called after construction to attach input validation. Each results change re-raises all
 * read-only result properties, so the view picks up the new forces, strain and tilt values.
 */
using Telvibex.Common;
using VelvaTra.Snap.Domain.Calculations;
using VelvaTra.Snap.Domain.DataExchange;
using static VelvaTra.Snap.Domain.Definitions;
using VelvaTra.Snap.Domain.FederElement;
using VelvaTra.Snap.Validation;
using Xceed.Wpf.Toolkit;

namespace VelvaTra.Snap.Ui.ViewModels.FederElement.TF {
	public class TfEinseitigViewModel : BaseTfViewModel<TorsionEinseitig>
	{
		#region Construction
		public TfEinseitigViewModel(TorsionEinseitig federElement, CalculationParameters calculationParameters) 
			: base(federElement, calculationParameters)
		{
		}
		#endregion

		#region Public Methods
		public void Init()
		{
			// Creates the validation object for this element and routes its invalid-info events to
			// HandleTheInvalidInfo; before Init runs, no such subscription exists.
			this.InputValidationObject = BaseFederElementInputValidation.CreateInputValidationInstance(this.FederElement);
			this.InputValidationObject.OnInvalidInfo += invalidInfo => {
				this.HandleTheInvalidInfo(invalidInfo);
			};
		}

		protected override void OnResultsChanged(Dex_Project2Results valueTuple)
		{
			base.OnResultsChanged(valueTuple);
			// Raised after the base handling so the lookups by result name are evaluated again
			// against the new results.
			this.CallPropertyChangedEventsForReadOnlyProperties();
		}
		#endregion

		#region Properties
		public override double? FügeWinkel {
			get { return this.FederElement.RastElement.FügeWinkel; }
			set
			{
				this.FederElement.RastElement.FügeWinkel = value;
				this.OnPropertyChanged(nameof(this.FügeWinkel));
			}
		}

		public double? LastWippLänge {
			get { return this.FederElement.LastWippLänge; }
			set
			{
				this.FederElement.LastWippLänge = value;
				this.OnPropertyChanged(nameof(this.LastWippLänge));
			}
		}

		public override double? LöseWinkel {
			get { return this.FederElement.RastElement.LöseWinkel; }
			set
			{
				this.FederElement.RastElement.LöseWinkel = value;
				this.OnPropertyChanged(nameof(this.LöseWinkel));
			}
		}

		public override bool LöseWinkelIsReadOnly {
			// The lifted comparison is false when the element or its snap element is null, so the
			// release angle stays editable in that case.
			get { return this.FederElement?.RastElement?.TypeOfRastelement == ETypeOfRastelement.Wulstraste; }
		}

		[ReadOnlyProperty()]
		public override string ParametersInfo => this.FederElement?.Querschnitt?.GetParameterInfos();

		[ReadOnlyProperty()]
		public override string QuerschnittBezeichnung => (this.FederElement?.Querschnitt?.TypeOfQuerschnitt).GetTypeOfQuerschnittAsReadableText();

		public double? RastWippLänge {
			get { return this.FederElement.RastWippLänge; }
			set
			{
				this.FederElement.RastWippLänge = value;
				this.OnPropertyChanged(nameof(this.RastWippLänge));
			}
		}

		public override void OnResetDataWeilDemoVersion(object obj)
		{
			base.OnResetDataWeilDemoVersion(obj);
			// SchnappHöhe is declared in this class, so it is raised here after the base reset to
			// refresh its binding.
			this.OnPropertyChanged(nameof(this.SchnappHöhe));
		}

		public double? SchnappHöhe {
			get { return ((FederElementBase) this.FederElement).SchnappHöhe; }
			set
			{
				// A null answer from the check counts as a rejection. On rejection the element
				// keeps its old value, and the notification still fires so the bound control shows
				// that old value instead of the rejected input.
				if (!this.CheckDemoVersionValuesAndResetIt(nameof(this.SchnappHöhe), value).GetValueOrDefault()) {
					this.OnPropertyChanged(nameof(this.SchnappHöhe));
					return;
				}
				
				((FederElementBase) this.FederElement).SchnappHöhe = value;
				this.OnPropertyChanged(nameof(this.SchnappHöhe));
			}
		}

		public double? Torsionslänge {
			get { return this.FederElement.Torsionslänge; }
			set
			{
				this.FederElement.Torsionslänge = value;
				this.OnPropertyChanged(nameof(this.Torsionslänge));
			}
		}

		[ReadOnlyProperty()]
		public override string TypeOfRastelementAsText => (this.FederElement?.RastElement?.TypeOfRastelement).GetTypeOfRastelementAsReadableText();
		#endregion

		#region Methods
		public override string ÜblicherFügeBzwLösewinkelAsText => this.FederElement?.GetÜblicherFügeBzwLösewinkelAsText();
		#endregion
	}
}
