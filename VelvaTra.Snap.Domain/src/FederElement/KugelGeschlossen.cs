/*
 * Models a closed spherical snap joint from four geometry inputs (outer and inner radius, ball
 * diameter, opening height) and two material inputs (QuerkontraktionsZahl, SekantenEModul).
 * ValidateGeometrieData and ValidateOtherData return null when the inputs pass, or else the first
 * localized message that applies. GeometrieInputsAreValid also requires the opening angle to fall
 * within the range tested by ImGeltungsBereichDerFügeUndLösekraftBerechnung, which uses
 * GetWanddicke. GetMaxDehnungProzent needs only opening height and diameter, and GetXParameterList
 * adds this element's two extra inputs to the base list.
 */
using VelvaTra.Language.Properties;
using VelvaTra.Snap.Domain.Graphics;
using VelvaTra.Snap.Domain.Interfaces;
using System;
using System.Collections.Generic;

namespace VelvaTra.Snap.Domain.FederElement
{
	/// <summary>
	/// Kugelsektor also Kugelförmiger HohlKörper
	/// Pro Element kann nur eine Rasterstärke definiert werden.
	/// Für verschiedene Rasterstärken weiter Instanzen erstellen.
	/// </summary>
	public class KugelGeschlossen : FederElementBase, ISekantenModul, IQuerkontraktion
	{
		/// <summary>
		/// Nullable backing fields, where null means not yet entered; every check below treats null
		/// as missing input.
		/// </summary>
		private double? _aussenRadius;
		private double? _innenRadius;
		private double? _kugelDurchmesser;
		private double? _öffnungsHöhe;
		private double? _querkontraktionsZahl;
		private int? _sekantenEModul;

		#region Methods

		/// <summary>
		/// After the base reset, clears the two material inputs so ValidateOtherData reports them
		/// as missing again; the geometry fields keep their values.
		/// </summary>
		public override void ResetOtherInputValues()
		{
			base.ResetOtherInputValues();
			this._querkontraktionsZahl = null;
			this._sekantenEModul = null;
		}
		#endregion
		/// <summary>
		/// SchnappHöhe starts as null; none of this class's checks or calculations read it.
		/// </summary>
		public KugelGeschlossen() : base (Definitions.ETypeOfSnapGroup.KugelSchnappVerbindung)
		{
			SchnappHöhe = null;
		}
		public int? SekantenEModul
		{
			get { return _sekantenEModul; }
			set { _sekantenEModul = value; }
		}

		/// <summary>
		/// Input Datem, Ausßenradius der Kalotte.
		/// </summary>
		public double? AussenRadius
		{
			get { return _aussenRadius; }
			set { _aussenRadius = value; }
		}

		/// <summary>
		/// Input Datem, Innenradius der Kalotte. Kommt so erstmal nicht zum Einsatz
		/// </summary>
		public double? InnenRadius
		{
			get { return _innenRadius; }
			set { _innenRadius = value; }
		}

		/// <summary>
		/// Input Datem,
		/// </summary>
		public double? KugelDurchmesser
		{
			get { return _kugelDurchmesser; }
			set { _kugelDurchmesser = value; }
		}

		/// <summary>
		/// Output aus Berechnung Federweg
		/// </summary>
		public double? ÖffnungsHöhe
		{
			get { return _öffnungsHöhe; }
			set { _öffnungsHöhe = value; }
		}
		public double? QuerkontraktionsZahl
		{
			get { return _querkontraktionsZahl; }
			set { _querkontraktionsZahl = value; }
		}

		/// <summary>
		/// Use Cases:
		/// 1.Im Kontext bei einem bestehenden Bauelement mit SchnappModul kann es im Model bei einem UpdateMechanismusAllgemein hierüber eingelesen werden.
		/// 2.Im MatExplorer zum reinen Vergleich verschiedener Schnappelemte
		/// Gruppen setzen sich wie folgt zusammen: FederElement + Verbindungstyp.
		/// </summary>
		public override bool GeometrieInputsAreValid(out string info)
		{
			info = null;

			// All four values must be present before .Value is read. A missing value, or a failed
			// radius or height rule, returns false and leaves info null.
			if (AussenRadius != null && KugelDurchmesser != null && ÖffnungsHöhe != null && InnenRadius != null)
			{
				// Geometrische Überprüfung
				if (AussenRadius.Value > InnenRadius.Value && ÖffnungsHöhe.Value < KugelDurchmesser.Value)
				{
					// LoseStart - Überprüfung
					var imGeltungsBereich = this.ImGeltungsBereichDerFügeUndLösekraftBerechnung(out Nullable<double> grenzwert);
					// A null range result (missing or unusable diameter or wall thickness) also
					// returns false, but only an explicit false sets the info text.
					if (imGeltungsBereich == false)
					{
						info = Definitions.INFO_AUSSERHALB_FÜGE_LÖSEKRAFT_BERECHNUNG;
					}
					return imGeltungsBereich == true;
				}
			}
			;

			return false;
			;
		}

		/// <summary>
		/// Berechnung der Dehnung nach Flügge;
		/// </summary>
		public override double? GetMaxDehnungProzent(out string info)
		{
			info = null;

			if (ÖffnungsHöhe == null || KugelDurchmesser == null)
			{
				info = Resources.Für_eine_überschlägige_Bestimmung_des_Sekanten;
				return null;
			}
			else
			{
				// The degree conversion cancels out, so the result is 100·(1 − h/D). For
				// ÖffnungsHöhe 9 and KugelDurchmesser 10 that is 10 %. If h exceeds D, Math.Acos
				// returns NaN.
				double φ_rad = Math.Acos(ÖffnungsHöhe.Value / KugelDurchmesser.Value);
				double φ = φ_rad * 180 / Math.PI;
				double cosφ = 1 - Math.Cos(φ * Math.PI / 180);
				return 100 * (cosφ);
			}
		}
		public double? GetWanddicke()
		{
			if (this._aussenRadius == null || this._innenRadius == null)
			{
				return null;
			}
			// Outer minus inner radius, e.g. 10 − 9 = 1 mm; null if either radius is missing.
			return this._aussenRadius.Value - this._innenRadius.Value;
		}
		/// <summary>
		/// Zusätzliche Parameter
		/// </summary>
		public override List<XParameterItem> GetXParameterList()
		{
			// Appends QuerkontraktionsZahl (no unit) and AussenRadius (mm), both shown with two
			// decimals.
			var liste = base.GetXParameterList();

			liste.Add(new XParameterItem()
			{
				NameOf = "QuerkontraktionsZahl",
				KlarText = Resources.Querkontraktions_Zahl,
				Unit = string.Empty,
				TypeOfParameterValue = Definitions.ETypeOfParameterValue.Double,
				ValueFormat = "N2"
			});
			liste.Add(new XParameterItem()

			{
				NameOf = "AussenRadius",
				KlarText = Resources.Außenradius,
				Unit = "mm",
				TypeOfParameterValue = Definitions.ETypeOfParameterValue.Double,
				ValueFormat = "N2"
			});

			return liste;
		}

		/// <summary>
		/// Returns null on missing input. Otherwise it returns whether the full opening angle
		/// 2·asin(h/D) reaches 3.9/√(1 + D/s), where s is the wall thickness; grenzwertφ reports
		/// that limit.
		/// </summary>
		public Nullable<bool> ImGeltungsBereichDerFügeUndLösekraftBerechnung(out Nullable<double> grenzwertφ)
		{
			grenzwertφ = null;
			if (_kugelDurchmesser == null ||
				_öffnungsHöhe == null ||
				Math.Abs(_kugelDurchmesser.Value) < 0.00001//  - Fehleingaben abfangen
			)
			{
				return null;
			}
			var wandDicke = this.GetWanddicke();
			if (wandDicke == null || Math.Abs(wandDicke.Value) < 0.00001)
			{
				return null;
			}
			// D = 20 and s = 1 give 3.9/√21 ≈ 0.851. With h = 18 the angle is 2·asin(0.9) ≈ 2.240,
			// which passes.
			grenzwertφ = 3.9 / Math.Sqrt((1 + (_kugelDurchmesser.Value / wandDicke.Value)));

			double φ = 2 * Math.Asin(_öffnungsHöhe.Value / _kugelDurchmesser.Value);

			return (φ >= grenzwertφ);
		}


		/// <summary>
		/// Vollständigkeitsprüfung 
		/// </summary>
		public string ValidateGeometrieData()
		{
			string info = null;
			if (AussenRadius == null || InnenRadius == null || ÖffnungsHöhe == null || KugelDurchmesser == null)
			{
				info = Resources.es_fehlen__noch__Eingabewerte_bezüglich_Federelement_bzw__Verbindungsart;
			}
			else
			{
				// Rules run in order and only the first failure is reported.
				if (AussenRadius <= InnenRadius)
				{
					info = string.Format(Resources.der_Außenradius_muss_grgl_dem_Innenradius___0_0_____mm__sein, InnenRadius);
				}
				else if (ÖffnungsHöhe > 2 * InnenRadius)
				{
					info = string.Format(Resources.die_Öffnungshöhe_muss_klgl_dem_Innen_Durchm___0_0_____mm__sein, 2 * InnenRadius);
				}
				else if (KugelDurchmesser < ÖffnungsHöhe)
				{
					info = string.Format(Resources.der_Kugel_Durchm_muss_grgl_der_Öffnungshöhe___0_0_____mm__sein, ÖffnungsHöhe);
				}
				else if (ZulässigeDehnung != null && KugelDurchmesser != null)
				{
					// ZulässigeDehnung is read as a percentage. D = 20 and 5 give 20/1.05 ≈ 19.05,
					// so an opening height of 18 is rejected.
					double grenzwert = KugelDurchmesser.Value / (1 + (0.01 * ZulässigeDehnung.Value));

					if (ÖffnungsHöhe < grenzwert)
					{
						info = string.Format(Resources.die_Öffnungshöhe_muss_grgl__0_0______mm_sein, grenzwert);
					}
				}
				;

			}
			;
			return info;
		}

		/// <summary>
		/// Vollständigkeitsprüfung siehe AllVorbelastungsModeEntered
		/// </summary>
		public string ValidateOtherData()
		{
			string info = null;

			// Returns null only when all three inputs are present and SekantenEModul is above 0.
			if (SekantenEModul == null || ReibungsKoeffizient == null || QuerkontraktionsZahl == null)
			{
				info = Resources.es_fehlen_noch_Eingaben__E_Modul__Reibungskoeffizient__Querkontraktionszahl_;
			}
			else if (SekantenEModul <= 0)
			{
				info = Resources.E_Modul_muss_gr_0_N_mm2_sein;
			}
			;

			return info;
		}


	}
}
