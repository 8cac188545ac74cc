/*
 * Computes torsion section values for a spring element and checks its inputs. TorsionBase adds a
 * cross section, two lengths, a secant modulus and a Querkontraktionszahl to the shared spring
 * base. The static CalcTorsionsTrägheitsmoment_Randfaserabstand works from any validated
 * QuerschnittBase and picks a closed formula by its runtime type. The two Validate methods return
 * null when everything is fine, or one localized message for the first problem found.
 * ResetOtherInputValues and UnAssignQuerschnitt clear input state without touching the rest of the
 * element.
 */
using VelvaTra.Snap.Domain.Querschnitte;
using VelvaTra.Language.Properties;
using VelvaTra.Snap.Domain.Graphics;
using VelvaTra.Snap.Domain.Interfaces;
using Telvibex.EventLogging;
using System;
using static VelvaTra.Snap.Domain.Definitions;

namespace VelvaTra.Snap.Domain.FederElement
{
    /// <summary>
    /// Implements ISekantenModul, which makes FederElementBase.GetXParameterList offer
    /// SekantenEModul as a chart parameter for every torsion element.
    /// </summary>
    public class TorsionBase : FederElementBase, ISekantenModul, IQuerkontraktion
    {
        #region Felder
        private double? _lastWippLänge;
        private double? _querkontraktionsZahl;
        private QuerschnittBase _querschnitt;
        private double? _rastWippLänge;
        private int? _sekantenEModul;
        #endregion

        #region Konstruktoren
        protected TorsionBase(ETypeOfSnapGroup typeOfSnapGroup) : base(typeOfSnapGroup)
        { }
        #endregion

        #region Eigenschaften
        public double? LastWippLänge
        {
            get { return this._lastWippLänge; }
            set { this._lastWippLänge = value; }
        }

        public double? QuerkontraktionsZahl
        {
            get { return this._querkontraktionsZahl; }
            set { this._querkontraktionsZahl = value; }
        }
        public Querschnitte.QuerschnittBase Querschnitt
        {
            get { return this._querschnitt; }
            set { this._querschnitt = value; }
        }

        public double? RastWippLänge
        {
            get { return this._rastWippLänge; }
            set { this._rastWippLänge = value; }
        }
        public int? SekantenEModul
        {
            get { return this._sekantenEModul; }
            set { this._sekantenEModul = value; }
        }
        #endregion

        #region Methoden
        /// <summary>
        /// Ermittelt zu einem bestimmten Querschnitt dessen Torsionsträgheitsmortent
        /// </summary>
        public static bool CalcTorsionsTrägheitsmoment_Randfaserabstand(QuerschnittBase querschnitt, out double? torsionsTrägheitsmoment, out double? randfaserAbstand)
        {
            // Both outputs are cleared first, so every false return leaves them null.
            torsionsTrägheitsmoment = null;
            randfaserAbstand = null;
            // The cross section's own InputsAreValid check runs before any .Value access, so the
            // formulas below can read the nullable dimensions directly.
            if ((querschnitt == null) || !querschnitt.InputsAreValid())
            {
                return false;
            }
            if (querschnitt is QKreis)
            {
                var myQkreis = querschnitt as QKreis;
                torsionsTrägheitsmoment = 1.5707963267948966*Math.Pow(myQkreis.Radius.Value, 4);
                randfaserAbstand = myQkreis.Radius.Value;
                return true;
            }
            if (querschnitt is QHalbkreis)
            {
                var myQHalbkreis = querschnitt as QHalbkreis;
                // For example, Radius 2 gives 0.3·2⁴ = 4.8 as the moment and 0.9·2 = 1.8 as the
                // outer-fibre distance.
                torsionsTrägheitsmoment = 0.3*Math.Pow(myQHalbkreis.Radius.Value, 4);
                randfaserAbstand = 0.9*myQHalbkreis.Radius.Value;
                return true;
            }
            if (querschnitt is QGleichseitigesDreieck)
            {
                var myQGleichseitigesDreieck=querschnitt as QGleichseitigesDreieck;
                torsionsTrägheitsmoment = 0.0216* Math.Pow(myQGleichseitigesDreieck.A.Value, 4);
                randfaserAbstand = 0.43 * myQGleichseitigesDreieck.A.Value;
                return true;
            }
            if (querschnitt is QSechseck)
            {
                var myQSechseck=querschnitt as QSechseck;
                torsionsTrägheitsmoment = 0.115 * Math.Pow(myQSechseck.S.Value, 4);
                randfaserAbstand = 0.608 * myQSechseck.S.Value;
                return true;
            }
            if (querschnitt is QRechteck)
            {
                var myQRechteck = querschnitt as QRechteck;
                torsionsTrägheitsmoment = Math.Pow(myQRechteck.H.Value,3) * myQRechteck.A.Value/3;
                double c = 1;
                double d = 0.63*myQRechteck.H.Value* Math.Tanh((1.58 * myQRechteck.A.Value) / myQRechteck.H.Value);
                double f = myQRechteck.A.Value;

                torsionsTrägheitsmoment = torsionsTrägheitsmoment * (c - d/f);
                // With H = 2 and A = 10, cosh(π·10/2/2) ≈ 1288, so the bracket is 1 −
                // 8/(9.87·1288) ≈ 0.99937 and the distance is ≈ 1.9987, just under H.
                randfaserAbstand =myQRechteck.H.Value*(1-8/(Math.Pow(Math.PI,2) * Math.Cosh(Math.PI*myQRechteck.A.Value/2/myQRechteck.H.Value)));
                return true;
            }
            // Cross-section types without a torsion formula here return false, with both outputs
            // null.
            return false;
        }

        public override QuerschnittBase GetAssignedQuerschnitt()
        {
            return _querschnitt;
        }
        /// <summary>
        /// With no type given this returns false. With no cross section assigned, the
        /// null-conditional comparison also yields false.
        /// </summary>
        public override bool IsAssignedQuerschnitt(ETypeOfQuerschnitt? eTypeOfQuerschnitt)
        {
            if (eTypeOfQuerschnitt.HasValue)
            {
                return _querschnitt?.TypeOfQuerschnitt == eTypeOfQuerschnitt;
            }
            return false;
        }

        /// <summary>
        /// Only the material inputs are cleared. The cross section and both Wipp lengths stay as
        /// they are.
        /// </summary>
        public override void ResetOtherInputValues()
        {
            base.ResetOtherInputValues();
            this._querkontraktionsZahl = null;
            this._sekantenEModul = null;
        }

        public override void UnAssignQuerschnitt()
        {
            _querschnitt = null;
        }

        /// <summary>
        /// Missing values are reported before the sign of the modulus is checked, so only one
        /// message is returned. ReibungsKoeffizient and QuerkontraktionsZahl are checked only for
        /// presence.
        /// </summary>
        public string ValidateOtherData()
        {
            string info = null;
            if (!this.SekantenEModul.HasValue || !this.ReibungsKoeffizient.HasValue || !this.QuerkontraktionsZahl.HasValue)
            {
                info = Resources.es_fehlen_noch_Eingaben__E_Modul__Reibungskoeffizient__Querkontraktionszahl_;
            }
            else if (this.SekantenEModul <= 0)
            {
                info = Resources.E_Modul_muss_gr_0_N_mm2_sein;
            }
            return info;
        }

        /// <summary>
        /// A null result means a cross section is assigned and its own inputs passed validation.
        /// </summary>
        public string ValidateQuerschnittData()
        {
            string info = null;
            if (this.Querschnitt == null)
            {
                info = Resources.kein_Querschnitt_ausgewählt;
            }
            else if (!this.Querschnitt.InputsAreValid())
            {
                info = Resources.Überprüfen_Sie_die_Angaben_des_gewählten_Querschnittes;
            }
            return info;
        }
        #endregion
    }
}
