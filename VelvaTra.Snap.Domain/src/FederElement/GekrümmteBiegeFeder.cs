/*
 * Models a curved bending spring by adding an arc angle and a radius to the shared bending-spring
 * base. GeometrieInputsAreValid gates the calculation: it needs the arc angle, the radius, a snap
 * element with joining and release angles, the number of spring elements and the snap height.
 * GetMaxDehnungProzent then takes the outer-fibre distance of the cross section from the base
 * helper and combines it with arc angle, radius and snap height. GetXParameterList extends the
 * base list for the drawing. The two Validate methods return the message for the first missing or
 * implausible input, or null.
 */
using System;
using System.Collections.Generic;

namespace VelvaTra.Snap.Domain.FederElement
{
    public class GekrümmteBiegeFeder : BiegeFeder
    {
        #region Membervariables

        /// <summary>
        /// Arc angle in degrees; GetMaxDehnungProzent converts it to radians before use.
        /// </summary>
        private double? _bogenWinkel;
        /// <summary>
        /// Arc radius in mm as listed for the drawing; it enters the strain only through its
        /// square.
        /// </summary>
        private double? _radius;

        #endregion

        #region Constructors

        protected GekrümmteBiegeFeder(Definitions.ETypeOfSnapGroup typeOfSnapGroup)
            : base(typeOfSnapGroup)
        {
        }

        #endregion

        #region Properties

        public double? BogenWinkel
        {
            get { return _bogenWinkel; }
            set { _bogenWinkel = value; }
        }

        public double? Radius
        {
            get { return _radius; }
            set { _radius = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns true only when every nested value is present. Ranges are not checked, so a zero
        /// radius passes, and info always stays null, so a false result carries no message.
        /// </summary>
        public override bool GeometrieInputsAreValid(out string info)
        {
            info = null;
            if (BogenWinkel.HasValue)
            {
                if (Radius.HasValue && RastElement != null)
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
            }
            return false;
        }

        public override double? GetMaxDehnungProzent(out string info)
        {
            double? dehnung, flächenTragheitsMoment, randFaserAbstandMax, biegeTrägheitsmoment;
            double φ;
            info = null;
            // The base call must succeed and supply the outer-fibre distance; its bending inertia
            // and other outputs are not used as such, and two of them are overwritten below.
            if (CalcBiegeTrägheitsmoment_Randfaserabstand_Fläche(
                Querschnitt, out biegeTrägheitsmoment, out flächenTragheitsMoment, out randFaserAbstandMax, out dehnung)
                && BogenWinkel.HasValue && _radius.HasValue && SchnappHöhe.HasValue && Querschnitt != null
                && Querschnitt != null && randFaserAbstandMax.HasValue)
            {
                // Degrees to radians, e.g. 90° gives φ = π/2 ≈ 1.5708.
                φ = BogenWinkel.Value * Math.PI / 180;
                // Numerator 2·h·e·sin φ; e.g. snap height 2 mm, outer-fibre distance 1 mm and φ =
                // 90° give 2·2·1·1 = 4.
                dehnung = 2 * SchnappHöhe.Value * randFaserAbstandMax.Value * Math.Sin(φ);
                // Despite its name this holds the denominator r²·(φ − sin φ·cos φ); with r = 10 mm
                // and φ = 90° it is 100·1.5708 = 157.08. At φ = 0 both numerator and denominator
                // are 0 and the result is NaN.
                flächenTragheitsMoment = Math.Pow(_radius.Value, 2) * (φ - Math.Sin(φ) * Math.Cos(φ));
                // Scaled to percent: 4 / 157.08 · 100 ≈ 2.55 %.
                return dehnung / flächenTragheitsMoment * 100.0;
            }
            else
            {
                // Reached when any input is missing or the base calculation fails; the method then
                // returns null with this hint.
                info = VelvaTra.Language.Properties.Resources.Für_eine_überschlägige_Bestimmung_des_Sekanten;
            }
            return null;
        }

        /// <summary>
        /// Extends the base list in a fixed order: joining angle, snap height, release angle, arc
        /// angle, radius. RastElement must be set, since its type is read without a null check.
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
            // The release angle is listed only for snap elements other than Rasthaken.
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
                    NameOf = nameof(BogenWinkel),
                    KlarText = VelvaTra.Language.Properties.Resources.Bogenwinkel__φ_,
                    Unit = "°",
                    TypeOfParameterValue = Definitions.ETypeOfParameterValue.Double,
                    ValueFormat = "N1"
                });
            parameterItems.Add(
                new Graphics.XParameterItem()
                {
                    NameOf = nameof(Radius),
                    KlarText = VelvaTra.Language.Properties.Resources.Radius__r_,
                    Unit = "mm",
                    TypeOfParameterValue = Definitions.ETypeOfParameterValue.Double,
                    ValueFormat = "N2"
                });
            // Runs last and receives the list by reference together with the snap element, so it
            // can change the list after all items above are in it.
            ChangeListItemsBeiWulstRaste(ref parameterItems, RastElement);
            return parameterItems;
        }

        /// <summary>
        /// True only for a given type that equals the assigned cross section's type; with no cross
        /// section the lifted comparison yields false.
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
        /// Prüft, ob alle erforderlichen Nicht-Geometrie-Anbgaben vorhanden sind.
        /// </summary>
        /// <returns>Nachricht über den Mangel.</returns>
        public string ValidateOtherData()
        {
            string info = null;
            // Presence is checked before range, so a non-positive modulus is reported only once
            // all three values are entered; null means nothing is missing.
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
            // A missing cross section is reported first, which also keeps InputsAreValid from
            // being called on null.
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
