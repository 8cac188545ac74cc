/*
 * Holds the vessel geometry entered by the user: diameter, fill height and wall thickness. The
 * diameter setter consults the demo-version provider and replaces a rejected value with the
 * provider's maximum. The other two values are stored without checks.
 */
using Telvibex.MVVM;
using Telvibex.PrismServices;
using VelvaTra.Tank.Ui.Shared;

namespace VelvaTra.Tank.Ui.ViewModels
{
	public class BehälterGeometrieViewModel : BaseViewmodel
	{
		private readonly TankDemoVersionProvider _tankDemoVersonProvider;
		private double? _durchmesser;
		private double? _füllhöhe;
		private double? _wanddicke;

		/// <summary />
		public BehälterGeometrieViewModel()
		{
      _tankDemoVersonProvider = PrismServiceManager.Instance.Resolve<TankDemoVersionProvider>();
    }

		public double? Durchmesser
		{
			get => _durchmesser;
			set
			{
				if (SetField(ref _durchmesser, value))
				{
					// When the provider rejects the new value, it is overwritten with the maximum.
					// A second notification makes the UI show the capped value instead of what was
					// entered.
					if (!_tankDemoVersonProvider.DurchmesserOk(value))
					{
						// Durchmesser auf den maximal erlaubten Wert begrenzen
						_durchmesser = _tankDemoVersonProvider.MaxAllowedDurchmesser;

						// NotifyChanged
            NotifyPropertyChanged(m => Durchmesser);
          }
				}
			}
		}


		public double? Füllhöhe
		{
			get => _füllhöhe;
			set
			{
				SetField(ref _füllhöhe, value);
			}
		}


		public double? Wanddicke
		{
			get => _wanddicke;
			set
			{
				SetField(ref _wanddicke, value);
			}
		}
	}
}
