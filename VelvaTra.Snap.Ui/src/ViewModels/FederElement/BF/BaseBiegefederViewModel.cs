/*
 * Base view model for bending springs. It reads the joining force, the release force and the
 * maximum fibre strain out of the shared result list by entry name. It also declares virtual
 * tilt-safety and cross-section display properties that derived view models fill in. When it is
 * constructed, it subscribes to the material-combination event, so a changed combination reaches
 * SetTypeOfWerkstoffKombination.
 */
using System;
using System.Windows.Media;
using VelvaTra.Shared.Common;
using VelvaTra.Snap.Domain.Calculations;
using static VelvaTra.Snap.Domain.Definitions;
using VelvaTra.Snap.Domain.FederElement;
using VelvaTra.Snap.Domain.Querschnitte;
using VelvaTra.Snap.Prism;
using Telvibex.Common;
using System.Linq;
using VelvaTra.Language.Properties;

namespace VelvaTra.Snap.Ui.ViewModels.FederElement.BF
{
	public abstract class BaseBiegefederViewModel<TFederElement> : BaseFederElementeViewModel<TFederElement>
		where TFederElement : BiegeFeder
	{
		public BaseBiegefederViewModel(TFederElement federElement, CalculationParameters calculationParameters) : base(federElement, calculationParameters)
		{
			EventAggregator?.GetEvent<WstKombinationChangedEvent>().Subscribe(OnWstKombinationChanged);
		}

		/// <summary>
		/// Each result property is null when Results is null or holds no entry with that exact
		/// name. SingleOrDefault throws if two entries share the name.
		/// </summary>
		[ReadOnlyProperty]
		public double? FügeKraft => Results?.SingleOrDefault(m => m.Name == "Fügekraft")?.ValueVon as double?; 

		[ReadOnlyProperty]
		public virtual bool? HaveToShowKippsicherheitsInfo { get; } 

		[ReadOnlyProperty]
		public virtual Brush KippsicherheitResultBrush => Brushes.Black;

		[ReadOnlyProperty]
		public virtual string KippsicherheitsInfo_RechteckQuerschnitt => null;

		[ReadOnlyProperty]
		public double? LöseKraft => Results?.SingleOrDefault(m => m.Name == "Lösekraft")?.ValueVon as double?;

		[ReadOnlyProperty]
		public double? MaximaleRandfaserDehnung => Results?.SingleOrDefault(m => m.Name == "MaxRandfaserDehnung %")?.ValueVon as double?;

		[ReadOnlyProperty]
		public virtual string ParametersInfo => null;

		[ReadOnlyProperty]
		public virtual string QuerschnittBezeichnung => null;

		/// <summary>
		/// Returns true only for a rectangular cross-section with valid inputs whose H exceeds A
		/// (for example H 3 and A 2). It never returns null.
		/// </summary>
		public bool? HaveToShowTheKippsicherheitsInfo(BiegeFeder federElement)
		{
			if (federElement?.Querschnitt is QRechteck m 
				&& m.InputsAreValid()
				&& m.H > m.A)
			{
				return true;
			}

			return false;
		}

		private void OnWstKombinationChanged(ETypeOfWerkstoffKombination payload)
		{
			SetTypeOfWerkstoffKombination(payload);
		}
	}
}
