/*
 * Models a slotted cylinder spring from outer and inner radius, cylinder diameter, opening height,
 * shaft height and width. It also holds its own secant modulus and Poisson's ratio.
 * GetMaxDehnungProzent and GetZulässigeHinterschneidung share the same chain. The angle φ0 comes
 * from half the shaft height over the outer radius. CalcGrossC builds the auxiliary C from the
 * radius ratio and φ0, and both methods use the term 3φ − sin φ·(4 − cos φ). GetMaxDehnungProzent
 * goes from cylinder diameter minus opening height to strain, and GetZulässigeHinterschneidung
 * solves the same relation backwards from a permitted strain. ValidateGeometrieData and
 * ValidateOtherData return the first problem as a message, while GeometrieInputsAreValid only
 * answers yes or no.
 */
using VelvaTra.Snap.Domain.Graphics;

using System;
using System.Collections.Generic;

namespace VelvaTra.Snap.Domain.FederElement
{
    public class ZylinderGeschlitzt
        : FederElementBase, Interfaces.ISekantenModul, Interfaces.IQuerkontraktion
    {
        #region Membervariables

        /// <summary>
        /// All geometry and material values are nullable; null means not yet entered and makes the
        /// calculations return null.
        /// </summary>
        private double? _aussenRadius, _breite, _innenRadius, _öffnungsHöhe, _querkontraktionsZahl,
            _schaftHöhe, _zylinderDurchmesser;
        /// <summary>
        /// Unlike the other inputs, the secant modulus is held as a whole number.
        /// </summary>
        private int? _sekantenEModul;

        #endregion

        #region Properties

        public int? SekantenEModul
        {
            get { return _sekantenEModul; }
            set { _sekantenEModul = value; }
        }

        /// <summary>
        /// After the base reset, also clears this spring's own material values; the geometry stays.
        /// </summary>
        public override void ResetOtherInputValues()
        {
            base.ResetOtherInputValues();
            _sekantenEModul = null;
            _querkontraktionsZahl = null;
        }

        #endregion

        #region Constructor

        public ZylinderGeschlitzt()
            : base(Definitions.ETypeOfSnapGroup.ZylinderSchnappVerbindung)
        {
            // Clears SchnappHöhe after the base constructor. None of this class's calculations
            // read it; the deflection comes from ZylinderDurchmesser minus ÖffnungsHöhe.
            SchnappHöhe = null;
        }

        #endregion

        #region Properties

        public double? AussenRadius
        {
            get { return _aussenRadius; }
            set { _aussenRadius = value; }
        }

        public double? Breite
        {
            get { return _breite; }
            set { _breite = value; }
        }

        public double? InnenRadius
        {
            get { return _innenRadius; }
            set { _innenRadius = value; }
        }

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

        public double? SchaftHöhe
        {
            get { return _schaftHöhe; }
            set { _schaftHöhe = value; }
        }

        public double? ZylinderDurchmesser
        {
            get { return _zylinderDurchmesser; }
            set { _zylinderDurchmesser = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Beyond presence, requires outer radius above inner radius, opening height below both
        /// cylinder diameter and outer diameter, and shaft height below outer diameter. Breite is
        /// not part of this check and info always stays null; ValidateGeometrieData gives the
        /// message text.
        /// </summary>
        public override bool GeometrieInputsAreValid(out string info)
        {
            bool isOk = AussenRadius.HasValue && ZylinderDurchmesser.HasValue
                && ÖffnungsHöhe.HasValue && SchaftHöhe.HasValue && InnenRadius.HasValue;
            if (isOk)
            {
                isOk &= AussenRadius > InnenRadius;
                isOk &= ÖffnungsHöhe < ZylinderDurchmesser;
                isOk &= ÖffnungsHöhe < 2 * AussenRadius;
                isOk &= SchaftHöhe < 2 * AussenRadius;
            }
            info = null;
            return isOk;
        }

        /// <summary>
        /// Zulässige Hinterschneidung
        /// </summary>
        /// <param name="zulDehungProzent">Zulässige Dehnung in Prozent</param>
        /// <returns></returns>
        public double? GetZulässigeHinterschneidung(double? zulDehungProzent)
        {
            double wanddicke, φ1, x1;
            double? grossC, φ0, zulUmfangskraft, nennerIntegral, nenner, zulÖffnungsDurchmesser;
            if (ZylinderDurchmesser.HasValue && ÖffnungsHöhe.HasValue && SchaftHöhe.HasValue
                && AussenRadius.HasValue && Breite.HasValue && InnenRadius.HasValue && zulDehungProzent.HasValue)
            {
                double kons = 0.5;
                // φ0 in degrees = 180° − asin(H2 / (2·r_a)); e.g. H2 = 10 mm and r_a = 10 mm give
                // 180° − 30° = 150°. For H2 between 0 and 2·r_a it lies between 90° and 180°;
                // above 2·r_a Asin yields NaN.
                φ0 = 180 - 180.0 / Math.PI * Math.Asin(
                    (kons * SchaftHöhe.Value) / AussenRadius.Value);
                grossC = CalcGrossC(φ0.Value);
                φ1 = φ0.Value * Math.PI / 180;
                // First factor 0.01·ε%·3·r_i·(r_a + r_i)³, where 0.01 turns the percent value into
                // a fraction.
                var cons = 0.01 * zulDehungProzent.Value * 3.0 * InnenRadius.Value
                         * Math.Pow(AussenRadius.Value+InnenRadius.Value, 3);
                /// Zählerintegral = (0,01* Dehnung [Prozent] * 3* ri * (r1 + ri)^3)  x (3φ-sin φ*(4-cos φ)) / 
                /// 4 * breite * t^2 * C
                zulUmfangskraft = cons*(3*φ1-Math.Sin(φ1)*(4-Math.Cos(φ1)));
                // Cannot be null because both radii were checked above. The trig factor applied
                // just before is 3φ − sin φ·(4 − cos φ) in radians; for φ0 = 150° it is 7.854 −
                // 0.5·4.866 ≈ 5.421.
                wanddicke = GetWanddicke().Value;
                // Denominator 4·b·t²·C, the same product that stands in the numerator of
                // GetMaxDehnungProzent apart from the diameter difference.
                nennerIntegral = 4 * Breite.Value * Math.Pow(wanddicke, 2)*grossC.Value;

                // This quotient is D − H1 solved from the strain formula of GetMaxDehnungProzent,
                // so using it there as D − H1 returns zulDehungProzent again.
                nenner = zulUmfangskraft / nennerIntegral;
                // x1 = D − quotient and then D − x1, so the return value equals the quotient
                // itself and does not depend on ÖffnungsHöhe, which only has to be present.
                x1 = ZylinderDurchmesser.Value - nenner.Value;
                zulÖffnungsDurchmesser = ZylinderDurchmesser.Value - x1;
                return zulÖffnungsDurchmesser;
            }
            else
            {
                return null;
            }
        }

        public override double? GetMaxDehnungProzent(out string info)
        {
            double zähler, nenner, r_i, r_a, wanddicke, φ0;
            double? χ;
            info = null;
            if (ZylinderDurchmesser.HasValue && ÖffnungsHöhe.HasValue && SchaftHöhe.HasValue && AussenRadius.HasValue
                && Breite.HasValue && InnenRadius.HasValue)
            {
                // Not null, because both radii are checked in the condition.
                wanddicke = GetWanddicke().Value;
                double kons = 0.5;
                r_i = InnenRadius.Value;
                r_a = AussenRadius.Value;
                // Same φ0 in degrees as in GetZulässigeHinterschneidung.
                φ0 = 180 - 180.0 / Math.PI * Math.Asin(
                    kons * SchaftHöhe.Value / r_a);
                χ = CalcGrossC(φ0);
                // Numerator 4·b·t²·(D − H1)·C, with D − H1 the difference between cylinder
                // diameter and opening height.
                zähler = 4 * Breite.Value * Math.Pow(wanddicke, 2) * (ZylinderDurchmesser.Value - ÖffnungsHöhe.Value) * χ.Value;
                nenner = 3*r_i*Math.Pow(r_a+r_i, 3);
                double φ1 = φ0 * Math.PI/180;
                // Denominator 3·r_i·(r_a + r_i)³·(3φ − sin φ·(4 − cos φ)), with φ converted to
                // radians just before.
                nenner = nenner*(3*φ1-Math.Sin(φ1)*(4-Math.Cos(φ1)));
                // Times 100 gives percent; GetZulässigeHinterschneidung solves this same relation
                // for D − H1.
                return 100*(zähler/nenner);
            }
            else
            {
                info = VelvaTra.Language.Properties.Resources.Es_fehlen_noch_Eingaben_zur_Geometrie__um_die_maximale_Dehnung_berechnen_zu_können;
            }
            return null;
        }


        /// <summary>
        /// Outer minus inner radius; null if either is missing, and negative when the inner radius
        /// is the larger one.
        /// </summary>
        public double? GetWanddicke()
        {
            if (_aussenRadius.HasValue && _innenRadius.HasValue)
            {
                return _aussenRadius.Value - _innenRadius.Value;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Adds only Poisson's ratio, outer radius and shaft height to the base list; Poisson's
        /// ratio has no unit.
        /// </summary>
        public override List<XParameterItem> GetXParameterList()
        {
            List<XParameterItem> parameterItems = base.GetXParameterList();
            parameterItems.Add(
                new XParameterItem()
                {
                    NameOf = nameof(QuerkontraktionsZahl),
                    KlarText = VelvaTra.Language.Properties.Resources.Querkontraktions_Zahl,
                    Unit = "",
                    TypeOfParameterValue = Definitions.ETypeOfParameterValue.Double,
                    ValueFormat = "N2"
                });
            parameterItems.Add(
                new XParameterItem()
                {
                    NameOf = nameof(AussenRadius),
                    KlarText = VelvaTra.Language.Properties.Resources.Außenradius,
                    Unit = "mm",
                    TypeOfParameterValue = Definitions.ETypeOfParameterValue.Double,
                    ValueFormat = "N2"
                });
            parameterItems.Add(
                new XParameterItem()
                {
                    NameOf = nameof(SchaftHöhe),
                    KlarText = VelvaTra.Language.Properties.Resources.Schafthöhe__H2_,
                    Unit = "mm",
                    TypeOfParameterValue = Definitions.ETypeOfParameterValue.Double,
                    ValueFormat = "N2"
                });
            return parameterItems;
        }

        /// <summary>
        /// Returns null, with grenzwertφ left null, when D or H1 is missing. It does the same when
        /// D or the wall thickness lies within 10E-6 (1e-5) of 0.0001.
        /// </summary>
        public bool? ImGeltungsBereichDerFügeUndLösekraftBerechnung(out double? grenzwertφ)
        {
            grenzwertφ = null;
            if (!_zylinderDurchmesser.HasValue || !_öffnungsHöhe.HasValue
                || Math.Abs(_zylinderDurchmesser.Value - 0.0001) < 10E-6)
            {
                return null;
            }
            else
            {
                double? wanddicke = GetWanddicke();
                if (!wanddicke.HasValue || Math.Abs(wanddicke.Value - 0.0001) < 10E-6)
                {
                    return null;
                }
                else
                {
                    // Limit 3.9 / √(1 + D/t); e.g. D = 20 mm and t = 2 mm give 3.9 / √11 ≈ 1.176.
                    grenzwertφ = 3.9 / Math.Sqrt(1 + _zylinderDurchmesser.Value / wanddicke.Value);
                    // 2·asin(H1/D) in radians; with H1 = 12 mm and D = 20 mm it is 2·0.6435 ≈
                    // 1.287 ≥ 1.176, so the result is true. For H1 > D Asin yields NaN and the
                    // comparison is false.
                    double φ = 2 * Math.Asin(_öffnungsHöhe.Value / _zylinderDurchmesser.Value);
                    return φ >= grenzwertφ;
                }
            }
        }

        /// <summary>
        /// Prüft, ob alle erforderlichen Geometrie-Anbgaben vorhanden sind und geometrisch plausibel sind.
        /// </summary>
        /// <returns>Nachricht über den Mangel.</returns>
        public string ValidateGeometrieData()
        {
            string info = null;
            // Checks run in order and only the first failure is reported; null means all values
            // are present and pass. Missing values come first, so the comparisons below always
            // work on entered numbers.
            if (!AussenRadius.HasValue || !InnenRadius.HasValue || !ÖffnungsHöhe.HasValue
                || !ZylinderDurchmesser.HasValue || !SchaftHöhe.HasValue || !Breite.HasValue)
            {
                info = VelvaTra.Language.Properties.Resources.es_fehlen__noch__Eingabewerte_bezüglich_Federelement_bzw__Verbindungsart;
            }
            else if (AussenRadius <= InnenRadius)
            {
                // Formatted with the inner radius, the value the outer radius has to exceed.
                info = string.Format(VelvaTra.Language.Properties.Resources.der_Außenradius_muss_grgl_dem_Innenradius__0_0____mm__sein, InnenRadius);
            }
            else if (SchaftHöhe >= 2 * AussenRadius)
            {
                info = string.Format(VelvaTra.Language.Properties.Resources.die_Schafthöhe__H2__muss_kl_dem_Außen_Durchm__0_0____mm__sein, 2 * AussenRadius);
            }
            else if (SchaftHöhe <= 0)
            {
                info = VelvaTra.Language.Properties.Resources.die_Schafthöhe__H2__muss_gr_0_mm_sein;
            }
            else if (ÖffnungsHöhe <= 0)
            {
                info = VelvaTra.Language.Properties.Resources.die_Öffnungshöhe__H1__muss_gr_0_mm_sein;
            }
            else if (ZylinderDurchmesser <= 0)
            {
                info = VelvaTra.Language.Properties.Resources.der_Zylinder_Durchm_muss_gr_0_mm_sein;
            }
            else if (ÖffnungsHöhe >= 2 * AussenRadius)
            {
                info = string.Format(VelvaTra.Language.Properties.Resources.die_Öffnungshöhe__H1__muss_kl_dem_Außen_Durchm__0_0____mm__sein, 2 * AussenRadius);
            }
            else if (ÖffnungsHöhe > 2 * InnenRadius)
            {
                // An opening height equal to the inner diameter is still accepted.
                info = string.Format(VelvaTra.Language.Properties.Resources.die_Öffnungshöhe__H1__muss_klgl_dem_Innen_Durchm__0_0____mm__sein, 2 * InnenRadius);
            }
            else if (ÖffnungsHöhe >= ZylinderDurchmesser)
            {
                info = string.Format(VelvaTra.Language.Properties.Resources.die_Öffnungshöhe__H1__muss_kl_dem_Zylinder_Durchm__0_0____mm__sein, ZylinderDurchmesser);
            }
            return info;
        }

        /// <summary>
        /// Prüft, ob alle erforderlichen Nicht-Geometrie-Anbgaben vorhanden sind.
        /// </summary>
        /// <returns>Nachricht über den Mangel.</returns>
        public string ValidateOtherData()
        {
            string info = null;
            // Unlike the bending springs, asks for Poisson's ratio instead of the number of spring
            // elements.
            if (!SekantenEModul.HasValue || !ReibungsKoeffizient.HasValue || !QuerkontraktionsZahl.HasValue)
            {
                info = VelvaTra.Language.Properties.Resources.es_fehlen_noch_Eingaben__E_Modul__Reibungskoeffizient__Querkontraktionszahl_;
            }
            else if (SekantenEModul <= 0)
            {
                info = VelvaTra.Language.Properties.Resources.E_Modul_muss_gr_0_N_mm2_sein;
            }
            return info;
        }

        /// <summary>
        /// Berechnet Hilfsgröße C.
        /// <para>r1 = grosser Radius</para>
        /// <para>r2 = kleiner Radius</para>
        /// <para>t = Wandstärke oder Wanddicke</para>
        /// </summary>
        /// <param name="φGrad"></param>
        /// <returns></returns>
        public double? CalcGrossC(double φGrad)
        {
            // Returns null when either radius is missing. With equal radii both fraction parts
            // become 0 and the result is NaN, which the r_a > r_i checks keep out.
            double eGr, eKl, eQuadrat, e2Quadrat;
            if (!AussenRadius.HasValue || !InnenRadius.HasValue)
            {
                return null;
            }
            // eGr = r_a / r_i, above 1 for valid geometry, and eKl is its reciprocal; e.g. 10 / 8
            // gives 1.25 and 0.8.
            eGr = AussenRadius.Value / InnenRadius.Value;
            eKl = InnenRadius.Value / AussenRadius.Value;
            eQuadrat = (eGr + 1) * (Math.Pow(eKl, 2) + 2 * Math.Log(eGr) - 1);
            e2Quadrat = Math.Pow(eGr, 2) + Math.Pow(eKl, 2) - Math.Pow(2 * Math.Log(eGr), 2) - 2;
            var quotient = eQuadrat / e2Quadrat;
            // Second part 1 − (1 + eGr²) / (eGr² − 1)·ln eGr; for eGr = 1.25 it is 1 −
            // 4.556·0.2231 ≈ −0.0165.
            double brüche = 1 - (1 + Math.Pow(eGr, 2)) / (Math.Pow(eGr, 2) - 1) * Math.Log(eGr);
            // Converts φGrad to radians; both callers pass φ0 between 90° and 180°, where the
            // cosine is at most 0.
            return quotient + Math.Cos(φGrad / 180 * Math.PI) * 1 / brüche;
        }

        #endregion
    }
}
