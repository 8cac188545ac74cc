/*
 * View model for the two-sided torsion snap. It is built like the one-sided model, but it has a
 * large and a small torsion length in place of a single one. It binds the geometry and snap angles
 * straight to the element, checks SchnappHöhe against the demo limits before storing it, and
 * supplies cross-section and snap-element texts to the base. Init attaches input validation and
 * must run before invalid-input handling works. Each results change re-raises the read-only result
 * properties.
 */
using Telvibex.Common;
using VelvaTra.Snap.Domain.Calculations;
using VelvaTra.Snap.Domain.DataExchange;
using static VelvaTra.Snap.Domain.Definitions;
using VelvaTra.Snap.Domain.FederElement;
using VelvaTra.Snap.Validation;
using Xceed.Wpf.Toolkit;

namespace VelvaTra.Snap.Ui.ViewModels.FederElement.TF {
	public class TfZweiseitigViewModel : BaseTfViewModel<TorsionZweiseitig>
	{
		#region Construction
		public TfZweiseitigViewModel(TorsionZweiseitig federElement, CalculationParameters calculationParameters) 
			: base(federElement, calculationParameters)
		{
		}
		#endregion

		#region Public Methods
		public void Init()
		{
			// Validation feedback reaches this view model only through this subscription, which
			// forwards each invalid-info to HandleTheInvalidInfo.
			this.InputValidationObject = BaseFederElementInputValidation.CreateInputValidationInstance(this.FederElement);
			this.InputValidationObject.OnInvalidInfo += invalidInfo => {
				this.HandleTheInvalidInfo(invalidInfo);
			};
		}

		public override void OnResetDataWeilDemoVersion(object obj)
		{
			base.OnResetDataWeilDemoVersion(obj);
			// Raised after the base reset because SchnappHöhe is declared in this class; without
			// it the view would not reread the element's value.
			this.OnPropertyChanged(nameof(this.SchnappHöhe));
		}

		protected override void OnResultsChanged(Dex_Project2Results valueTuple)
		{
			base.OnResultsChanged(valueTuple);
			// Re-raising after the base call lets the lookups by result name read the updated
			// Results.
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

		public double? GrosseTorsionslänge {
			get { return this.FederElement.GrosseTorsionslänge; }
			set
			{
				this.FederElement.GrosseTorsionslänge = value;
				this.OnPropertyChanged(nameof(this.GrosseTorsionslänge));
			}
		}

		public double? KleineTorsionslänge {
			get { return this.FederElement.KleineTorsionslänge; }
			set
			{
				this.FederElement.KleineTorsionslänge = value;
				this.OnPropertyChanged(nameof(this.KleineTorsionslänge));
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
			// True only for a Wulstraste snap element. A null element or null snap element
			// compares as not equal, which leaves the angle editable.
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

		public double? SchnappHöhe {
			get { return ((FederElementBase) this.FederElement).SchnappHöhe; }
			set
			{
				// GetValueOrDefault treats a null check result as a rejection. A rejected value is
				// never stored, but PropertyChanged is still raised, so the binding rereads the
				// unchanged element value and the input box reverts.
				if (!this.CheckDemoVersionValuesAndResetIt(nameof(this.SchnappHöhe), value).GetValueOrDefault()) {
					this.OnPropertyChanged(nameof(this.SchnappHöhe));
					return;
				}
				
				((FederElementBase) this.FederElement).SchnappHöhe = value;
				this.OnPropertyChanged(nameof(this.SchnappHöhe));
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
