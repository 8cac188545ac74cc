/*
 * Abstract base for the properties both material kinds share, so TankProject.Werkstoff can hold
 * either subclass and JSON type names restore the right one on load.
 */
using Telvibex.Common.Logics;


#region Namespaces

namespace VelvaTra.Tank.Domain
{
	///<summary>
	/// erst 26.10.2021 eingeführt
	///</summary>
	public abstract class WerkstoffBase
	{
		#region  Properties

		public string Bezeichnung { get; set; }

		public double? WärmeformbeständigkeitsTemperaturHDTA { get; set; }

		public Deformationskennwerte.ETypeOfDeformationsTyp? TypeOfDeformationsTyp { get; set; }

		public int? SekantenModulZug { get; set; }

		public double? QuerkontraktionsZahl_Statisch { get; set; }

		public double? BruchOderStreckgrenzDehnung { get; set; }

        #endregion  Properties
    }

}

#endregion Namespaces
