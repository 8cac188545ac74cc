/*
 * Models a straight bending spring whose only own geometry value is RastWippLänge on top of the
 * shared bending-spring base. GeometrieInputsAreValid checks that the length, the snap element
 * angles, the number of spring elements and the snap height are present. GetMaxDehnungProzent then
 * combines the base helper's outer-fibre distance with the static ψ from FederElementBase into a
 * strain in percent. KritischeRandfaserStauchung gives a separate limit value for rectangular
 * cross sections only. GetXParameterList and the two Validate methods supply drawing parameters
 * and messages like the curved spring does.
 */
using System;
using System.Collections.Generic;

namespace VelvaTra.Snap.Domain.FederElement
{
    public class GeradeBiegeFeder : BiegeFeder
    {
        #region Membervariables

        /// <summary>
        /// Length in mm as listed for the drawing; it enters the strain squared in the denominator.
        /// </summary>
        private double? _rastWippLänge;

        #endregion

        #region Constructors

        protected GeradeBiegeFeder(Definitions.ETypeOfSnapGroup typeOfSnapGroup)
            : base(typeOfSnapGroup)
        {
        }

        #endregion

        #region Properties

        public double? RastWippLänge
        {
            get { return _rastWippLänge; }
            set { _rastWippLänge = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Same presence gate as for the curved spring, but with RastWippLänge in place of arc
        /// angle and radius; no ranges are checked and info always stays null.
        /// </summary>
        public override bool GeometrieInputsAreValid(out string info)
        {
            info = null;
            if (RastWippLänge.HasValue && RastElement != null)
            {
                if (RastElement.FügeWinkel.HasValue)
                {
                    if (RastElement.LöseWinkel.HasValue)
                    {
                        if (AnzahlFederelemente.HasValue)
                        {
                            return SchnappHöhe.HasValue;
                        }
                    }
                }
            }
            return false;
        }

        public override double? GetMaxDehnungProzent(out string info)
        {
            double? fläche, randFaserAbstandMin, randFaserAbstandMax, biegeTrägheitsmoment;
            double? psi;
            info = null;
            // The hint is set only when these three inputs are missing; if the base calculation or
            // ψ fails afterwards, null is returned with info still null.
            if (RastWippLänge.HasValue && SchnappHöhe.HasValue && Querschnitt != null)
            {
                if (CalcBiegeTrägheitsmoment_Randfaserabstand_Fläche(
                    Querschnitt, out biegeTrägheitsmoment, out randFaserAbstandMin, out randFaserAbstandMax, out fläche))
                {
                    // ψ comes from the shared static helper on FederElementBase for this spring; a
                    // null ψ makes the whole result null.
                    psi = FederElementBase.CalcPsi(this);
                    if (psi.HasValue)
                    {
                        // Relies on the successful base call having set randFaserAbstandMax.
                        // Result 300·h·e / ((1 + ψ)·l²): with h = 2 mm, e = 1 mm, ψ = 0 and l = 20
                        // mm it is 600 / 400 = 1.5 %.
                        return (300.0 * SchnappHöhe.Value * randFaserAbstandMax.Value)
                            / ((1 + psi.Value) * Math.Pow(RastWippLänge.Value, 2));
                    }
                }
            }
            else
            {
                info = VelvaTra.Language.Properties.Resources.Für_eine_überschlägige_Bestimmung_des_Sekanten;
            }
            return null;
        }

        /// <summary>
        /// Same order as the curved spring up to the release angle, then the length instead of arc
        /// angle and radius.
        /// </summary>
        public override List<Graphics.XParameterItem> GetXParameterList()
        {
            List<Graphics.XParameterItem> parameterItems = base.GetXParameterList();
            parameterItems.Add(
                new Graphics.XParameterItem()
                {
                    NameOf = "FügeWinkel",
                    KlarText = VelvaTra.Language.Properties.Resources.Füge_Winkel,
                    Unit = "°",
                    TypeOfParameterValue = Definitions.ETypeOfParameterValue.Double,
                    ValueFormat = "N1"
                });
            parameterItems.Add(
                new Graphics.XParameterItem()
                {
                    NameOf = nameof(SchnappHöhe),
                    KlarText = VelvaTra.Language.Properties.Resources.Schnapphöhe,
                    Unit = "mm",
                    TypeOfParameterValue = Definitions.ETypeOfParameterValue.Double,
                    ValueFormat = "N2"
                });
            // RastElement must be set here; the release angle appears only for snap elements other
            // than Rasthaken.
            if (RastElement.TypeOfRastelement != Definitions.ETypeOfRastelement.Rasthaken)
            {
                parameterItems.Add(
                    new Graphics.XParameterItem()
                    {
                        NameOf = "LöseWinkel",
                        KlarText = VelvaTra.Language.Properties.Resources.Löse_Winkel,
                        Unit = "°",
                        TypeOfParameterValue = Definitions.ETypeOfParameterValue.Double,
                        ValueFormat = "N2"
                    });
            }
            parameterItems.Add(
                new Graphics.XParameterItem()
                {
                    NameOf = nameof(RastWippLänge),
                    KlarText = VelvaTra.Language.Properties.Resources.Rast_Wipplänge__l_,
                    Unit = "mm",
                    TypeOfParameterValue = Definitions.ETypeOfParameterValue.Double,
                    ValueFormat = "N2"
                });
            // Runs last and receives the list by reference together with the snap element, so it
            // can change the items added above.
            ChangeListItemsBeiWulstRaste(ref parameterItems, RastElement);
            return parameterItems;
        }

        /// <summary>
        /// True only for a given type equal to the assigned cross section's type; no cross section
        /// gives false.
        /// </summary>
        public override bool IsAssignedQuerschnitt(Definitions.ETypeOfQuerschnitt? eTypeOfQuerschnitt)
        {
            if (eTypeOfQuerschnitt.HasValue)
            {
                return Querschnitt?.TypeOfQuerschnitt == eTypeOfQuerschnitt;
            }
            return false;
        }

        /// <summary>
        /// Returns null unless the cross section is a rectangle with valid inputs and the length is
        /// given. Unlike GetMaxDehnungProzent, the result is not multiplied by 100.
        /// </summary>
        public double? KritischeRandfaserStauchung()
        {
            if (Querschnitt?.TypeOfQuerschnitt != Definitions.ETypeOfQuerschnitt.Rechteck
                || !_rastWippLänge.HasValue || Querschnitt?.InputsAreValid() != true)
            {
                return null;
            }
            var q = Querschnitt as Querschnitte.QRechteck;
            // π·(A/l)²·(√(0.6·(l/H)²·(1 − 0.63·A/H) + 1) − 1); e.g. A = 2, H = 10, l = 20 give
            // 0.031416·(√(2.4·0.874 + 1) − 1) = 0.031416·(1.76 − 1) ≈ 0.0239.
            return Math.PI*Math.Pow(q.A.Value/_rastWippLänge.Value, 2) * (Math.Sqrt(
                0.6*Math.Pow(_rastWippLänge.Value/q.H.Value, 2)*(1-0.63*q.A.Value/q.H.Value) + 1) -1);
        }

        /// <summary>
        /// Prüft, ob alle erforderlichen Nicht-Geometrie-Anbgaben vorhanden sind.
        /// </summary>
        /// <returns>Nachricht über den Mangel.</returns>
        public string ValidateOtherData()
        {
            string info = null;
            // Presence is checked before range, so a non-positive modulus is reported only once
            // all three values are entered.
            if (!SekantenEModul.HasValue ||
               !ReibungsKoeffizient.HasValue || !AnzahlFederelemente.HasValue)
            {
                info = VelvaTra.Language.Properties.Resources.es_fehlen_noch_Eingaben__E_Modul__Reibungskoeffizient__Anzahl__Federelemente__;
            }
            else if (SekantenEModul <= 0)
            {
                info = VelvaTra.Language.Properties.Resources.E_Modul_muss_gr_0_N_mm2_sein;
            }
            return info;
        }

        /// <summary>
        /// Prüft, ob alle erforderlichen Querschnitt-Angaben vorhanden und plausibel zugewiesen sind.
        /// </summary>
        /// <returns>Nachricht über den Mangel.</returns>
        public string ValidateQuerschnittData()
        {
            string info = null;
            // A missing cross section is reported first, so InputsAreValid is never called on
            // null.
            if (Querschnitt == null)
            {
                info = VelvaTra.Language.Properties.Resources.kein_Querschnitt_ausgewählt;
            }
            else if (!Querschnitt.InputsAreValid())
            {
                info = VelvaTra.Language.Properties.Resources.Überprüfen_Sie_die_Angaben_des_gewählten_Querschnittes;
            }
            return info;
        }

        #endregion
    }
}
