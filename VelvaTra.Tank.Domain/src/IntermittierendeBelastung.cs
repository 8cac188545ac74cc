/*
 * Holds the list of intermittent load cycles and aggregates over it. The aggregates return null
 * when the list is empty or when any cycle lacks the value in question, so one partly filled cycle
 * blocks the whole result. A static helper passes one cycle's values and a heat-deflection
 * temperature to Deformationskennwerte.CalcLastKorrekturbeiwert. A reset clears each cycle's
 * material-derived inputs before a new calculation.
 */
using System.Linq;
using System.Collections.Generic;
using Telvibex.Common.Logics;
using VelvaTra.Tank.Domain.BelastungData;


#region Namespaces

namespace VelvaTra.Tank.Domain
{

	public class IntermittierendeBelastung
	{

		#region  Fields

		private List<IntermittBelastungsZyklus> _belastungsZyklen = new List<IntermittBelastungsZyklus>();

		#endregion  Fields

		#region  Properties

		/// <summary>
		/// The public setter allows the list to be replaced as a whole, for example by Json.NET.
		/// </summary>
		public List<IntermittBelastungsZyklus> BelastungsZyklen
		{
			get => _belastungsZyklen;
			set => _belastungsZyklen = value;
		}

		#endregion  Properties

		#region  Methods

		public void AddRangeBelastungsZyklen(List<IntermittBelastungsZyklus> data)
		{
			_belastungsZyklen.AddRange(data);
		}

		public void AddRangeBelastungsZyklus(IntermittBelastungsZyklus data)
		{
			_belastungsZyklen.Add(data);
		}

		public void ClearBelastungsZyklen()
		{
			_belastungsZyklen.Clear();
		}

		/// <summary>
		/// absolute anwendungszeit in Stunden zB 20000
		/// </summary>
		/// <returns></returns>
		public int? GetAnwendungszeit()
		{
			if (_belastungsZyklen.Count == 0 ||
				_belastungsZyklen.Any(m => m.LastZeitBeiMaximalerFüllhöhe == null || m.LastZeitBeiMinimalerFüllhöhe == null ||
					m.GesamtLastZykluszeit == null))
			{
				return null;
			}
			// A cycle with no cycle count has a null total and makes the result null above; for
			// example totals of 23000 and 5000 give 28000.
			return _belastungsZyklen.Sum(m => m.GesamtLastZykluszeit);
		}

		public int? GetMaxFüllhöhe()
		{
			if (_belastungsZyklen.Count == 0 || _belastungsZyklen.Any(m => m.MaxFüllhöhe == null))
			{
				return null;
			}

			// Highest of the cycles' maximum heights; GetMinFüllhöhe mirrors this with the lowest
			// minimum.
			return _belastungsZyklen.Max(m => m.MaxFüllhöhe);
		}

		public int? GetMaxLastzeit()
		{
			if (_belastungsZyklen.Count == 0 || _belastungsZyklen.Any(m => m.LastZeitBeiMaximalerFüllhöhe == null))
			{
				return null;
			}

			return _belastungsZyklen.Max(m => m.LastZeitBeiMaximalerFüllhöhe);
		}


		public int? GetMinFüllhöhe()
		{
			if (_belastungsZyklen.Count == 0 || _belastungsZyklen.Any(m => m.MinFüllhöhe == null))
			{
				return null;
			}
			return _belastungsZyklen.Min(m => m.MinFüllhöhe);
		}

		/// <summary>
		/// wird vom Formular-Viewmodel A Default-Parameter aufgerufen im Zusammenhang mit der Berechnung der zulässigen Dehnung 
		///  und des Sekantenmoduls.
		/// I: Anzahl der Lastzyklen (Zyklenzahl) oder Anzahl Betriebsjahre des Tanks
		/// d: = ges. belastungszeit * Füllhöhe = (lastzeit + Entleerzeit) * Füllhöhe
		/// PHI: = MinFüllhöhe / MaxFüllhöhe
		/// tlv: = Lastzeit bei max. Füllhöhe
		/// tla: = Lastzeit bei min. Füllhöhe
		/// WfBdTA: = Wärmeformbeständigkeitstemperatur des Werkstoffes
		/// </summary>
		/// <param name="belastungsZyklus"></param>
		/// <param name="wärmeformbeständigkeitTemperatur"></param>
		/// <returns></returns>
		public static double? GetLastKorrekturbeiwert(IntermittBelastungsZyklus belastungsZyklus,
			double? wärmeformbeständigkeitTemperatur)
		{
			// Every value used below must be present; otherwise null is returned and the
			// calculation is not called.
			if (wärmeformbeständigkeitTemperatur == null ||
				belastungsZyklus == null ||
				belastungsZyklus.Zyklenzahl == null ||
				belastungsZyklus.LastZeitBeiMaximalerFüllhöhe == null ||
				belastungsZyklus.LastZeitBeiMinimalerFüllhöhe == null ||
				belastungsZyklus.MaxFüllhöhe == null ||
				belastungsZyklus.MinFüllhöhe == null)
			{
				return null;
			}

			// The hold times go in once summed as one cycle's length and once separately. The 1.0
			// factor forces floating-point division, so MinFüllhöhe 30 and MaxFüllhöhe 120 give
			// 0.25 instead of integer 0, and a MaxFüllhöhe of 0 gives infinity or NaN.
			return Deformationskennwerte
				.CalcLastKorrekturbeiwert(
					belastungsZyklus.Zyklenzahl.Value, //I
					belastungsZyklus.LastZeitBeiMaximalerFüllhöhe.Value +
					belastungsZyklus.LastZeitBeiMinimalerFüllhöhe.Value, //d = lastzeit + Entleerzeit
					1.0 * belastungsZyklus.MinFüllhöhe.Value / belastungsZyklus.MaxFüllhöhe.Value, //PHI = MinFüllhöhe / MaxFüllhöhe
					belastungsZyklus.LastZeitBeiMaximalerFüllhöhe, //tlv: = Lastzeit bei max. Füllhöhe
					belastungsZyklus.LastZeitBeiMinimalerFüllhöhe, //tla: = Lastzeit bei min. Füllhöhe
					wärmeformbeständigkeitTemperatur); //WfBdTA
		}

		/// <summary>
		/// mit jedem Picken auf Berechnen (auch bei anderem Werkstoff, komplett) sind alle Inputs mit herkömmlichen Materialeigenschaften zu befüllen.
		/// </summary>
		public void ResetBelastungsZyklenInputs()
		{
			// Afterwards AllCalculationInputsAvailable and AllInputsForSekantenmodulAvailable
			// return false for every cycle until the inputs are set again; the null-conditional
			// covers a list that was replaced by null.
			_belastungsZyklen?.ForEach(zyklus =>
			{
				zyklus.ZulDehnungInputProzent = null;
				zyklus.SekantenModulInput = null;
				zyklus.QuerkontraktionsZahlInput = null;
			});
		}

		#endregion  Methods
	}

}

#endregion Namespaces
