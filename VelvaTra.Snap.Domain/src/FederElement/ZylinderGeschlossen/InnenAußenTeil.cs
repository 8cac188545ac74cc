/*
 * Describes one side of the joint, inner or outer, fixed at construction, with its diameters,
 * allowable strain, deformation type and material. Callers read and write moduli through this
 * class, which branches on the concrete WerkstoffBase type so they need no casts.
 * CalcGeometrieParameter feeds CalcSteifigkeitsparameter, and both take the fictitious joint
 * diameter from the caller rather than from stored state. ValidateGeometrieData checks the
 * diameters and ValidateOtherData the material and strain inputs. ResetOtherInputValues clears the
 * latter but keeps the diameters.
 */
using static Telvibex.Common.Logics.Deformationskennwerte;
using System;


namespace VelvaTra.Snap.Domain.FederElement.ZylinderGeschlossen
{
    public class InnenAußenTeil
    {
        /// <summary>
        /// Set once by the constructor, so the inner or outer role cannot change afterwards.
        /// </summary>
        private readonly bool _isInnenTeil;
        private double? _aussenDurchmesser;
        private double? _innenDurchmesser;
        private ETypeOfDeformationsTyp? _typeOfDeformationsTyp;
        private WerkstoffBase _werkstoff;
        private double? _zulässigeDehnungStauchung;

        public double? ZulässigeDehnungStauchung
        {
            get => _zulässigeDehnungStauchung;
            set => _zulässigeDehnungStauchung = value;
        }

        public InnenAußenTeil(bool innenTeil)
        {
            _isInnenTeil = innenTeil;
        }




        public double? AussenDurchmesser
        {
            get => _aussenDurchmesser;
            set => _aussenDurchmesser = value;
        }

        public double? InnenDurchmesser
        {
            get => _innenDurchmesser;
            set => _innenDurchmesser = value;
        }

        public bool IsInnenTeil => _isInnenTeil;

        public ETypeOfDeformationsTyp? TypeOfDeformationsTyp
        {
            get => _typeOfDeformationsTyp;
            set => _typeOfDeformationsTyp = value;
        }

        public WerkstoffBase Werkstoff
        {
            get => _werkstoff;
            set => _werkstoff = value;
        }

        /// <summary>
        /// R.1 (Geometrieparameter)
        /// </summary>
        public double? CalcGeometrieParameter(bool fürInnenTeil, double? fiktiverFugenDurchmesser)
        {
            if (!fiktiverFugenDurchmesser.HasValue)
                return null;

            // The formula is chosen by the argument, not by IsInnenTeil. The inner side uses q =
            // InnenDurchmesser / joint diameter and the outer side q = joint diameter /
            // AussenDurchmesser; both return (1 + q²) / (1 − q²). Example: InnenDurchmesser 10
            // with joint diameter 20 gives q = 0.5 and 1.25 / 0.75 ≈ 1.667. An outer part of 40
            // around the same joint gives the same value.
            if (fürInnenTeil)
            {
                if (!InnenDurchmesser.HasValue)
                    return null;

                return (1 + Math.Pow(InnenDurchmesser.Value / fiktiverFugenDurchmesser.Value, 2)) /
                       (1 - Math.Pow(InnenDurchmesser.Value / fiktiverFugenDurchmesser.Value, 2));
            }

            if (!AussenDurchmesser.HasValue)
                return null;
            return (1 + Math.Pow(fiktiverFugenDurchmesser.Value / AussenDurchmesser.Value, 2)) /
                   (1 - Math.Pow(fiktiverFugenDurchmesser.Value / AussenDurchmesser.Value, 2));
        }
        /// <summary>
        /// GL 3.2.31 (for inner + outer part) Mit dem Geometrieparameter 3.2.32, Querkontraktionszahl und 𝐸0-Modul
        /// </summary>
        /// <param name="fiktiveFugenlänge">GL 3.2.24 fiktive Fugenlänge</param>
        public double? CalcSteifigkeitsparameter(bool fürInnenteil, double fiktiveFugenlänge, double fiktiverFugendruchmesser, int? e0ModulFürIteration = null)
        {
            var delta = 1;
            var rJ = CalcGeometrieParameter(fürInnenteil, fiktiverFugendruchmesser);

            // An E0 modulus passed in for iteration takes precedence over the material's own
            // modulus from GetOrCalcEModul.
            var c = e0ModulFürIteration ?? GetOrCalcEModul(); // ignore if maybe is better e0Modul or orginally elasticModul

            var querkontraktionsZahl = GetQuerkontraktionsZahl();

            // A missing QuerkontraktionsZahlE0Modul, including a missing material, ends the
            // calculation with null before the metal check.
            if (!querkontraktionsZahl.HasValue)
                return null;

            // Reached only with a material present, so false here means metal, which is treated as
            // infinitely stiff.
            if (WerkstoffIsKunststoff() == false)
                return Double.MaxValue; // Metal is always more steif


            // The result is c × fiktiveFugenlänge / (rJ + QuerkontraktionsZahlE0Modul). Because c
            // is a nullable int, a missing modulus makes the whole expression null. Example: c
            // 2000, length 10, rJ 1.667 and 0.4 give 20000 / 2.067 ≈ 9676.
            return (c * fiktiveFugenlänge * delta) / (rJ + querkontraktionsZahl);
        }
        /// <summary>
        /// True isotrop Kunststoff or orthotrop Kunststoff
        /// </summary>
        public bool? WerkstoffIsKunststoff()
        {
            // Null when no material is assigned, so callers compare with == true or == false.
            if (_werkstoff == null) return null;
            return _werkstoff is IsotroperKunststoff || _werkstoff is OrthotroperKunststoff;
        }
        /// <summary>
        /// Metall -> eModul(), kunst -> e0Modul Axial
        /// </summary>
        public int? GetEModul_or_E0ModulAxial()
        {
            if (_werkstoff == null) return null;
            // Metal and isotropic plastic each have a single value; only orthotropic plastic
            // distinguishes the axial direction.
            if (_werkstoff is MetallWerkstoff metal) return metal.EModul; // is metall
            if (_werkstoff is IsotroperKunststoff kunstiso) return kunstiso.E0Modul; //kunsi iso

            return ((OrthotroperKunststoff)_werkstoff).E0Modul_Achsrichtung; // or kunti ortotrop

        }

        /// <summary>
        /// Metall -> EModul(), kunst -> e0Modul Umfang
        /// </summary>
        public int? GetEModul_or_E0ModulUmfang()
        {
            // Same branching as the axial getter, but an orthotropic material yields the
            // circumferential value.
            if (_werkstoff == null) return null;
            if (_werkstoff is MetallWerkstoff metal) return metal.EModul; // is metall
            if (_werkstoff is IsotroperKunststoff kunstiso) return kunstiso.E0Modul; //kunsi iso

            return ((OrthotroperKunststoff)_werkstoff).E0Modul_Umfangsrichtung; // or kunti ortotrop

        }

        /// <summary>
        /// Returns the modulus used in calculation: metal's EModul, isotropic plastic's
        /// SekantenEModul, or for orthotropic plastic the combined value from CalcEModul.
        /// </summary>
        public int? GetOrCalcEModul()
        {
            if (_werkstoff == null) return null;
            if (IsMetallWerkstoff()) return ((MetallWerkstoff)_werkstoff)?.EModul;

            if (_werkstoff is IsotroperKunststoff isotroper) return isotroper.SekantenEModul;

            return (_werkstoff as OrthotroperKunststoff)?.CalcEModul();
        }



        private double? GetQuerkontraktionsZahl()
        {
            return _werkstoff?.QuerkontraktionsZahlE0Modul;
        }

        /// <summary>
        /// Unlike GetOrCalcEModul, this yields null for orthotropic plastic, because that material
        /// does not override the virtual getter.
        /// </summary>
        public int? GetRechnEModul()
        {
            return _werkstoff?.GetRechnEModul_Bzw_MetallEModul();
        }

        public int? GetSekantenModulAxial()
        {
            if (_werkstoff == null) return null;
            // Secant moduli by direction exist only for orthotropic plastic; other materials give
            // null.
            if (_werkstoff is MetallWerkstoff || _werkstoff is IsotroperKunststoff) return null;

            return ((OrthotroperKunststoff)_werkstoff).SekantenEModul_Achsrichtung;
        }

        public int? GetSekantenModulUmfang()
        {
            if (_werkstoff == null) return null;
            if (_werkstoff is MetallWerkstoff || _werkstoff is IsotroperKunststoff) return null;

            return ((OrthotroperKunststoff)_werkstoff).SekantenEModul_Umfangsrichtung;
        }

        public bool IsMetallWerkstoff()
        {
            return _werkstoff != null && _werkstoff is MetallWerkstoff;
        }

        public void SetE0ModulAxial(int? value)
        {
            // Isotropic plastic, metal and a missing material are silently ignored. The three
            // setters below use the same guard.
            if (_werkstoff == null || _werkstoff is IsotroperKunststoff || _werkstoff is MetallWerkstoff) return;

            ((OrthotroperKunststoff)_werkstoff).E0Modul_Achsrichtung = value;
        }

        public void SetE0ModulUmfang(int? value)
        {
            if (_werkstoff == null || _werkstoff is IsotroperKunststoff || _werkstoff is MetallWerkstoff) return;

            ((OrthotroperKunststoff)_werkstoff).E0Modul_Umfangsrichtung = value;
        }

        public void SetRechnEModul(int? rechnEModul)
        {
            _werkstoff?.SetRechnEModul(rechnEModul);
        }
        public void SetSekantenModulAxial(int? value)
        {
            if (_werkstoff == null || _werkstoff is IsotroperKunststoff || _werkstoff is MetallWerkstoff) return;

            ((OrthotroperKunststoff)_werkstoff).SekantenEModul_Achsrichtung = value;
        }

        public void SetSekantenModulUmfang(int? value)
        {
            if (_werkstoff == null || _werkstoff is IsotroperKunststoff || _werkstoff is MetallWerkstoff) return;

            ((OrthotroperKunststoff)_werkstoff).SekantenEModul_Umfangsrichtung = value;
        }

        /// <summary>
        /// Both diameters are required and AussenDurchmesser must exceed InnenDurchmesser. An
        /// InnenDurchmesser of 0 passes; only negative values are rejected, for either part.
        /// </summary>
        public bool ValidateGeometrieData(out string invalidInfo)
        {
            invalidInfo = null;
            if (!_aussenDurchmesser.HasValue || !_innenDurchmesser.HasValue)
            {
                invalidInfo = Language.Properties.Resources.es_fehlen__noch__Eingabewerte_bezüglich_Federelement_bzw__Verbindungsart;
                return false;
            }

            if (_aussenDurchmesser <= _innenDurchmesser)
            {
                invalidInfo = Language.Properties.Resources.Überprüfen_Sie_die_Durchmesser_Eingaben_;
                return false;
            }

            if (IsInnenTeil && _innenDurchmesser < 0)
            {
                invalidInfo = Language.Properties.Resources.Überprüfen_Sie_die_Durchmesser_Eingaben_;
                return false;
            }
            if (!IsInnenTeil && _innenDurchmesser < 0)
            {
                invalidInfo = Language.Properties.Resources.Überprüfen_Sie_die_Durchmesser_Eingaben_;
                return false;
            }

            return true;
        }

        public bool ValidateOtherData(out string invalidInfo)
        {
            invalidInfo = null;
            // Checks run in order: first that a material is present, then the material's own
            // ValidateData, whose message is passed through unchanged.
            if (_werkstoff == null)
            {
                invalidInfo = Language.Properties.Resources.Werkstoffzuordnung_fehlt;
                return false;
            }

            if (!_werkstoff.ValidateData(out invalidInfo)) return false;

            if (!_zulässigeDehnungStauchung.HasValue)
            {
                invalidInfo =
                    Language.Properties.Resources.es_fehlen_noch_Eingaben__Dehnung_Stauchung_;
                return false;
            }

            return true;
        }

        public int? GetE0Modul_or_EModul()
        {
            // Plastics give their E0 modulus, and orthotropic plastic gives its circumferential
            // one. Otherwise the material is read as metal, and with no material the null cast
            // leads to null.
            if (WerkstoffIsKunststoff() == true)
            {
                if (_werkstoff is IsotroperKunststoff kunstiso) return kunstiso.E0Modul;
                //Must be OrthotroperKunststoff
                if (_werkstoff is OrthotroperKunststoff kunstorth) return kunstorth.E0Modul_Umfangsrichtung;
            }

            return ((MetallWerkstoff)_werkstoff)?.EModul;
        }

        public void SetE0Modul_oder_EModul(bool? directionAxial, int? e0Modul)
        {
            // Isotropic plastic ignores the direction. For orthotropic plastic only true selects
            // the axial modulus, so null and false write the circumferential one.
            if (WerkstoffIsKunststoff() == true)
            {
                if (_werkstoff is IsotroperKunststoff kunstiso) kunstiso.E0Modul = e0Modul;

                if (_werkstoff is OrthotroperKunststoff kunstorth)
                {
                    if (directionAxial == true)
                        kunstorth.E0Modul_Achsrichtung = e0Modul;
                    else
                        kunstorth.E0Modul_Umfangsrichtung = e0Modul;
                }
            }
            else if (_werkstoff != null)
                ((MetallWerkstoff)_werkstoff).EModul = e0Modul;
        }

        public int? GetE0ModulPlastics(bool? axialDirection)
        {
            if (_werkstoff is IsotroperKunststoff kunstiso) return kunstiso.E0Modul;
           
            if (_werkstoff is OrthotroperKunststoff kunstorth)
            {
                // Any direction other than true, null included, reads the circumferential modulus;
                // metal or no material gives null.
                if (axialDirection != true)
                    return kunstorth.E0Modul_Umfangsrichtung;

                return kunstorth.E0Modul_Achsrichtung;
            }

            return null;
        }

        /// <summary>
        /// Clears the material's numeric inputs, the allowable strain and the deformation type; the
        /// diameters and the material object itself are kept.
        /// </summary>
        public void ResetOtherInputValues()
        {
            _werkstoff?.ResetOtherInputValues();
            _zulässigeDehnungStauchung = null;
            _typeOfDeformationsTyp = null;
        }

        /// <summary>
        /// The is test yields false for a missing material, so these never return null despite the
        /// nullable type.
        /// </summary>
        public bool? IsIsotroperKunststoff() => _werkstoff is IsotroperKunststoff;
        public bool? IsOrthotroperKunststoff() => _werkstoff is OrthotroperKunststoff;
    }
}
