/*
 * Describes one intermittent load cycle: hold times and fill heights at the maximum and minimum
 * level, a temperature, a cycle count and three optional material inputs. Setters go through
 * BaseData.SetField. The setters of both hold times and of the cycle count also raise a change for
 * the derived GesamtLastZykluszeit, so bound views refresh it. Three availability checks tell
 * callers which inputs a calculation step needs before it runs.
 */
using System.Runtime.CompilerServices;
using Telvibex.Common.Logics;


#region Namespaces

namespace VelvaTra.Tank.Domain.BelastungData
{
	public class IntermittBelastungsZyklus : BaseData
	{

		#region  Fields

		private int? _lastZeitBeiMaximalerFüllhöhe;
		private int? _lastZeitBeiMinimalerFüllhöhe;
		private int? _maxFüllhöhe;
		private int? _minFüllhöhe;
		private double? _querkontraktionsZahlInput;
		private double? _sekantenModulInput;
		private int? _temperatur;
		private double? _zulDehnungInputProzent;
		private int? _zyklenzahl;

		#endregion  Fields

		#region  Properties

		public int? LastZeitBeiMaximalerFüllhöhe
		{
			get { return _lastZeitBeiMaximalerFüllhöhe; }
			set
			{
				if (SetField(ref _lastZeitBeiMaximalerFüllhöhe, value))
				{
					OnPropertyChanged(nameof(GesamtLastZykluszeit));
				}
			}
		}

		public int? LastZeitBeiMinimalerFüllhöhe
		{
			get { return _lastZeitBeiMinimalerFüllhöhe; }
			set
			{
				if (SetField(ref _lastZeitBeiMinimalerFüllhöhe, value))
				{
					OnPropertyChanged(nameof(GesamtLastZykluszeit));
				}
			}
		}

		/// <summary>
		/// Total load time over all cycles, or null when either hold time or the cycle count is
		/// missing; for example 10 cycles of 1100 + 1200 give 10 * 2300 = 23000.
		/// </summary>
		public int? GesamtLastZykluszeit
		{
			get
			{
				if (LastZeitBeiMaximalerFüllhöhe == null ||
				    LastZeitBeiMinimalerFüllhöhe == null ||
				    _zyklenzahl == null)
				{
					return null;
				}

				return _zyklenzahl * (LastZeitBeiMaximalerFüllhöhe + LastZeitBeiMinimalerFüllhöhe);
			}
		}

		public int? MaxFüllhöhe
		{
			get { return _maxFüllhöhe; }
			set { SetField(ref _maxFüllhöhe, value); }
		}

		public int? MinFüllhöhe
		{
			get { return _minFüllhöhe; }
			set { SetField(ref _minFüllhöhe, value); }
		}

		public double? QuerkontraktionsZahlInput
		{
			get { return _querkontraktionsZahlInput; }
			set { SetField(ref _querkontraktionsZahlInput, value); }
		}

		public double? SekantenModulInput
		{
			get { return _sekantenModulInput; }
			set { SetField(ref _sekantenModulInput, value); }
		}

		public int? Temperatur
		{
			get { return _temperatur; }
			set { SetField(ref _temperatur, value); }
		}

		public double? ZulDehnungInputProzent
		{
			get { return _zulDehnungInputProzent; }
			set { SetField(ref _zulDehnungInputProzent, value); }
		}

		public int? Zyklenzahl
		{
			get { return _zyklenzahl; }
			set
			{
				if (SetField(ref _zyklenzahl, value))
				{
					OnPropertyChanged(nameof(GesamtLastZykluszeit));
				}
			}
		}

		#endregion  Properties

		#region  Methods

		/// <summary>
		/// True only when every value the full calculation reads has been entered, including the
		/// three material inputs that ResetBelastungsZyklenInputs clears.
		/// </summary>
		public bool AllCalculationInputsAvailable()
		{
			return
				SekantenModulInput.HasValue &&
				LastZeitBeiMaximalerFüllhöhe.HasValue &&
				MaxFüllhöhe.HasValue &&
				LastZeitBeiMinimalerFüllhöhe.HasValue &&
				MinFüllhöhe.HasValue &&
				ZulDehnungInputProzent.HasValue &&
				QuerkontraktionsZahlInput.HasValue &&
				SekantenModulInput.HasValue &&
				Zyklenzahl.HasValue &&
				Temperatur.HasValue;
		}

		/// <summary>
		/// Only the cycle count and the temperature are needed before the allowed strain can be
		/// derived.
		/// </summary>
		public bool AllInputsForZulässigeDehnungAvailable()
		{
			return Zyklenzahl.HasValue &&
				Temperatur.HasValue;
		}

		/// <summary>
		/// The secant modulus step also needs the allowed strain and the derived total load time,
		/// which itself requires both hold times.
		/// </summary>
		public bool AllInputsForSekantenmodulAvailable()
		{
			return
				ZulDehnungInputProzent.HasValue &&
				Temperatur.HasValue &&
				GesamtLastZykluszeit.HasValue &&
				LastZeitBeiMinimalerFüllhöhe.HasValue &&
				Zyklenzahl.HasValue;
		}

		/// <summary>
		/// Values appear in the order max-time, max-height, min-time, min-height, temperature,
		/// cycles, and a missing value prints as an empty slot.
		/// </summary>
		public string CreateLogContextInfo()
		{
			// 1100/100/1200/200/23/58500
			return $"({LastZeitBeiMaximalerFüllhöhe}/{MaxFüllhöhe}/" +
			       $"{LastZeitBeiMinimalerFüllhöhe}/{MinFüllhöhe}/" +
			       $"{Temperatur}/{Zyklenzahl})";
		}

		/// <summary>
		/// Length of one cycle without the cycle count, for example 1100 + 1200 = 2300; null if
		/// either hold time is missing.
		/// </summary>
		public int? LastZykluszeit()
		{
			if (_lastZeitBeiMinimalerFüllhöhe == null || _lastZeitBeiMaximalerFüllhöhe == null)
			{
				return null;
			}

			return (int)_lastZeitBeiMaximalerFüllhöhe + (int)_lastZeitBeiMinimalerFüllhöhe;
		}

		/// <summary>
		/// Writes the field directly, so unlike the MaxFüllhöhe setter it raises no
		/// PropertyChanged.
		/// </summary>
		public void SetMaxFüllhöhe(int maxValue)
		{
			_maxFüllhöhe = maxValue;
		}

		#endregion  Methods
	}

}

#endregion Namespaces
