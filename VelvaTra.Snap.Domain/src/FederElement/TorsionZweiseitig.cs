/*
 * Models a two-sided torsion snap whose torsion bar is split into a KleineTorsionslänge and a
 * GrosseTorsionslänge; everything else comes from TorsionBase. GetMaxDehnungProzent follows the
 * same path as the one-sided element, but divides by the summed length and by the factor from
 * Getψ. GeometrieInputsAreValid checks presence and ValidateGeometrieData checks completeness and
 * positive values. GetXParameterList lists the inputs in display order.
 */
using VelvaTra.Language.Properties;
using VelvaTra.Snap.Domain.Graphics;
using System;
using System.Collections.Generic;

namespace VelvaTra.Snap.Domain.FederElement
{
	/// <summary>
	/// Zwei seitige Torsionsfeder immittelbar gerade (einsichtige Bauweise) aufgebaut Schnapper; 
	/// seitliches Einfedern ist nur gering möglich
	/// in Bauformen direkt mit Rastnase verwendet. Spritzgussfereigkeit sollte weiter betrachtet werden.
	/// Beim zweiseitigen TS1 heißt die Konstruktionsvariable Torsionslänge
	/// Beim einseitigen TS2 heißt die Konstruktionsvariable „kleine Torsionslänge“ und die 
	/// Konstruktionsvariable „große Torsionslänge“
	/// </summary>
	public class TorsionZweiseitig : TorsionBase
	{
		/// <summary>
		/// Null until entered. Getψ, GetMaxDehnungProzent and both validators treat a missing
		/// length as incomplete input.
		/// </summary>
		private double? _grosseTorsionslänge;
		private double? _kleineTorsionslänge;

		public TorsionZweiseitig() : base(Definitions.ETypeOfSnapGroup.TorsionsSchnappVerbindung) { }

		public double? GrosseTorsionslänge
		{
			get { return _grosseTorsionslänge; }
			set { _grosseTorsionslänge = value; }
		}
		public double? KleineTorsionslänge
		{
			get { return _kleineTorsionslänge; }
			set { _kleineTorsionslänge = value; }
		}
		/// <summary>
		/// Berechnung der Dehnung nach Kienzle;
		/// </summary>
		public override double? GetMaxDehnungProzent(out string info)
		{
			info = null;

			if (SchnappHöhe == null || RastWippLänge == null ||
				QuerkontraktionsZahl == null || GrosseTorsionslänge == null || KleineTorsionslänge == null || this.Querschnitt == null)
			{
				info = Resources.TF_Für_eine_überschlägige_Bestimmung_des_Sekanten___;
				return null;
			}
			else
			{
				// l is nullable but holds the sum here, because both lengths were checked above,
				// e.g. 4 + 6 = 10.
				var l = GrosseTorsionslänge + KleineTorsionslänge;
				var x = SchnappHöhe.Value / RastWippLänge.Value;
				// Math.Asin returns NaN when SchnappHöhe exceeds RastWippLänge.
				var φ_rad = Math.Asin(x);
				double? I_Max, C_z;
				if (CalcTorsionsTrägheitsmoment_Randfaserabstand(this.Querschnitt, out I_Max, out C_z) == false)
				{
					return null;
				}

				// Never null here, because both lengths were checked above.
				double? ψ = this.Getψ();

				var xCx = (φ_rad * C_z) / (1 + QuerkontraktionsZahl.Value);
				// With lengths 4 and 6, ψ = 24/100 = 0.24. For φ = 0.5236, C_z = 1 and
				// QuerkontraktionsZahl 0.4: 0.374/10 = 0.0374, and divided by 0.24 that gives
				// 0.156, returned as 15.6 %.
				var φ = (xCx / l) / ψ;
				return 100 * (φ);
			}
		}

		/// <summary>
		/// Returns klein·gross/(klein + gross)², which is symmetric in the two lengths. For
		/// positive lengths it is at most 0.25, reached when they are equal (5 and 5 give 25/100),
		/// so dividing by ψ multiplies the strain by at least 4.
		/// </summary>
		public double? Getψ()
		{
			if (GrosseTorsionslänge == null || KleineTorsionslänge == null)
			{
				return null;   // 不定
			}
			var ψGross = GrosseTorsionslänge + KleineTorsionslänge;
			var ψOben = KleineTorsionslänge * GrosseTorsionslänge;
			var ψUnten = Math.Pow((ψGross.Value), 2);

			return (ψOben / ψUnten);
		}

		public override bool GeometrieInputsAreValid(out string info)
		{
			info = null;

			// Checks presence only, never sets info and does not require QuerkontraktionsZahl.
			// RastElement must be assigned, because its angles are read directly.
			if (GrosseTorsionslänge.HasValue && KleineTorsionslänge.HasValue &&
				SchnappHöhe.HasValue && LastWippLänge.HasValue &&
				RastElement.FügeWinkel.HasValue && RastElement.LöseWinkel.HasValue && RastWippLänge.HasValue)
			{
				return true;
			}
			return false;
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
			// The small and large torsion lengths take the place of a single torsion length, with
			// the small one listed first.
			liste.Add(new XParameterItem()

			{
				NameOf = "KleineTorsionslänge",
				KlarText = Resources.kleine_Torsionslänge__l1_,
				Unit = "mm",
				TypeOfParameterValue = Definitions.ETypeOfParameterValue.Double,
				ValueFormat = "N2"
			});
			liste.Add(new XParameterItem()

			{
				NameOf = "GrosseTorsionslänge",
				KlarText = Resources.große_Torsionslänge__l2_,
				Unit = "mm",
				TypeOfParameterValue = Definitions.ETypeOfParameterValue.Double,
				ValueFormat = "N2"
			});


			// The list is passed by ref, with the RastElement, to ChangeListItemsBeiWulstRaste
			// before it is returned.
			this.ChangeListItemsBeiWulstRaste(ref liste, this.RastElement);

			return liste;
		}
		/// <summary>
		/// Vollständigkeitsprüfung, BerechnungenMechanismusFederModulIndicator() 
		/// </summary>
		public string ValidateGeometrieData()
		{
			string info = null;
			// Checks run in order and only the first failure's message is returned; null means all
			// five inputs are present and above 0.
			if (RastWippLänge == null || LastWippLänge == null || KleineTorsionslänge == null || GrosseTorsionslänge == null || SchnappHöhe == null)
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
				else if (KleineTorsionslänge <= 0 || GrosseTorsionslänge <= 0)
				{
					info = Resources.l1_l2__Torsionslängen__müssen_gr_0_mm_sein;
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
