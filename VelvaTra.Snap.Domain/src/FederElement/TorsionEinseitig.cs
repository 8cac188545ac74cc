/*
 * Models a one-sided torsion snap whose only geometry input of its own is a single Torsionslänge.
 * The rocker lengths, snap height, QuerkontraktionsZahl, Querschnitt and RastElement come from
 * TorsionBase. GeometrieInputsAreValid checks that inputs are present and ValidateGeometrieData
 * checks their ranges. GetMaxDehnungProzent turns the snap height into a twist angle and then a
 * strain, and GetXParameterList builds the ordered list of inputs the element asks for.
 */
using VelvaTra.Language.Properties;
using VelvaTra.Snap.Domain.Graphics;
using System;
using System.Collections.Generic;

namespace VelvaTra.Snap.Domain.FederElement
{
	/// <summary>
	/// Ein einseltige Torsionsfeder immittelbar gerade (einsichtige Bauweise) aufgebaut Schnapper; 
	/// seitliches Einfedern ist nur gering möglich
	/// in Bauformen direkt mit Rastnase verwendet. Spritzgussfereigkeit sollte weiter betrachtet werden.
	/// Beim zweiseitigen TS1 heißt die Konstruktionsvariable Torsionslänge
	/// Beim einseitigen TS2 heißt die Konstruktionsvariable „kleine Torsionslänge“ und die 
	/// Konstruktionsvariable „große Torsionslänge“
	/// </summary>
	public class TorsionEinseitig : TorsionBase
	{
		private double? _torsionslänge;

		public TorsionEinseitig() : base(Definitions.ETypeOfSnapGroup.TorsionsSchnappVerbindung) { }
		public double? Torsionslänge
		{
			get { return _torsionslänge; }
			set { _torsionslänge = value; }
		}

		/// <summary>
		/// TS1 zweiseitiger Schnapper; Torsionslängen in jede Richtung gleich lag, so als ob eine Torsionsfeder mit
		/// gerade mit zwei Armen ausgebildet.
		/// TS2 einseitiger Schnapper;
		/// </summary>
		public override bool GeometrieInputsAreValid(out string info)
		{
			info = null;

			// Checks presence only, not sign, and never sets info; the range rules are in
			// ValidateGeometrieData. RastElement must be assigned, because its angles are read
			// directly.
			if (Torsionslänge.HasValue && RastWippLänge.HasValue && LastWippLänge.HasValue &&
			RastElement.FügeWinkel.HasValue && RastElement.LöseWinkel.HasValue && SchnappHöhe.HasValue)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Berechnung der Dehnung nach Kienzle;
		/// </summary>
		public override double? GetMaxDehnungProzent(out string info)
		{
			info = null;

			if (SchnappHöhe == null || RastWippLänge == null ||
				QuerkontraktionsZahl == null || Torsionslänge == null || this.Querschnitt == null)
			{
				info = Resources.TF_Für_eine_überschlägige_Bestimmung_des_Sekanten___;
				return null;
			}
			else
			{
				// The twist angle is asin(SchnappHöhe / RastWippLänge). A snap height above the
				// rocker length makes Math.Asin return NaN, which carries through to the result.
				var x = SchnappHöhe.Value / RastWippLänge.Value;
				var φ_rad = Math.Asin(x);
				double? I_Max, C_z;
				// If the cross-section calculation fails, the method returns null without setting
				// info. Only C_z is used further.
				if (CalcTorsionsTrägheitsmoment_Randfaserabstand(this.Querschnitt, out I_Max, out C_z) == false)
				{
					return null;
				}
				var l = Torsionslänge.Value;
				// Strain = φ·C_z / ((1 + QuerkontraktionsZahl)·Torsionslänge). For H = 1,
				// RastWippLänge = 2, C_z = 1, QuerkontraktionsZahl 0.4 and Torsionslänge 10:
				// 0.5236/1.4/10 ≈ 0.0374, returned as 3.74 %.
				var xCx = (φ_rad * C_z) / (1 + QuerkontraktionsZahl.Value);
				var φ_grad_abs = (xCx / l);
				// Dividing by lDzn = 1 leaves the value unchanged.
				var lDzn = 1d;
				var φ = φ_grad_abs / lDzn;
				return 100 * φ;
			}
		}
		/// <summary>
		/// Zusätzliche Parameter
		/// </summary>
		public override List<XParameterItem> GetXParameterList()
		{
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
				NameOf = "FügeWinkel",
				KlarText = Resources.Füge_Winkel,
				Unit = "°",
				TypeOfParameterValue = Definitions.ETypeOfParameterValue.Double,
				ValueFormat = "N2"
			});
			// LöseWinkel is requested only when the RastElement is not a Rasthaken.
			if (this.RastElement.TypeOfRastelement != Definitions.ETypeOfRastelement.Rasthaken)
			{
				liste.Add(new XParameterItem()

				{
					NameOf = "LöseWinkel",
					KlarText = Resources.Löse_Winkel,
					Unit = "°",
					TypeOfParameterValue = Definitions.ETypeOfParameterValue.Double,
					ValueFormat = "N2"
				});
			}
			liste.Add(new XParameterItem()

			{
				NameOf = "SchnappHöhe",
				KlarText = Resources.Schnapphöhe,
				Unit = "mm",
				TypeOfParameterValue = Definitions.ETypeOfParameterValue.Double,
				ValueFormat = "N2"
			});
			liste.Add(new XParameterItem()

			{
				NameOf = "LastWippLänge",
				KlarText = Resources.Last_Wipplänge__L1_,
				Unit = "mm",
				TypeOfParameterValue = Definitions.ETypeOfParameterValue.Double,
				ValueFormat = "N2"
			});
			liste.Add(new XParameterItem()

			{
				NameOf = "RastWippLänge",
				KlarText = Resources.Rast_Wipplänge__L2_,
				Unit = "mm",
				TypeOfParameterValue = Definitions.ETypeOfParameterValue.Double,
				ValueFormat = "N2"
			});
			liste.Add(new XParameterItem()

			{
				NameOf = "Torsionslänge",
				KlarText = Resources.Torsionslänge,
				Unit = "mm",
				TypeOfParameterValue = Definitions.ETypeOfParameterValue.Double,
				ValueFormat = "N2"
			});

			// The finished list is passed by ref, with the RastElement, to
			// ChangeListItemsBeiWulstRaste, which can alter it before it is returned.
			this.ChangeListItemsBeiWulstRaste(ref liste,this.RastElement);

			return liste;
		}
		/// <summary>
		/// Vollständigkeitsprüfung, BerechnungenMechanismusFederModulIndicator() 
		/// </summary>
		public string ValidateGeometrieData()
		{
			string info = null;
			// Completeness is checked first, then each length and the snap height must be above 0.
			// Only the first failing rule's message is returned, and QuerkontraktionsZahl is not
			// checked here.
			if (RastWippLänge == null || LastWippLänge == null || Torsionslänge == null || SchnappHöhe == null)
			{
				info = Resources.es_fehlen__noch__Eingabewerte_bezüglich_Federelement_bzw__Verbindungsart;
			}
			else
			{
				if (RastWippLänge <= 0)
				{
					info = Resources.L1__Rast_Wipplänge__muss_gr_0_mm_sein;
				}
				else if (LastWippLänge <= 0)
				{
					info = Resources.L2__Last_Wipplänge__muss_gr_0_mm_sein;
				}
				else if (Torsionslänge <= 0)
				{
					info = Resources.l__Torsionslänge__muss_gr_0_mm_sein;
				}
				else if (SchnappHöhe <= 0)
				{
					info = Resources.H__Schnapphöhe__muss_gr_0_mm_sein;
				}
			}
			return info;
		}
	}
}
