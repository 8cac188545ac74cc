/*
 * Material hierarchy for the joint parts. The base holds the name and QuerkontraktionsZahlE0Modul,
 * while metal, isotropic plastic and orthotropic plastic add their own moduli. Each ValidateData
 * override calls the base first and stops at the first missing input, so invalidInfo names one
 * problem at a time. ResetOtherInputValues clears every numeric input but keeps
 * Werkstoffbezeichnung. GetRechnEModul_Bzw_MetallEModul and SetRechnEModul expose the modulus used
 * for calculation: the E-modulus for metal, the secant modulus for isotropic plastic, and nothing
 * for orthotropic plastic.
 */
using System;


namespace VelvaTra.Snap.Domain.FederElement.ZylinderGeschlossen
{
    /// <summary>
    /// Base class for all material types (Metal, orthotropic or isotropic)
    /// </summary>
    public abstract class WerkstoffBase
    {
        /// <summary>
        /// Required by every ValidateData and cleared by ResetOtherInputValues.
        /// </summary>
        private double? _querkontraktionsZahlE0Modul;
        private string _werkstoffbezeichnung;

        public double? QuerkontraktionsZahlE0Modul
        {
            get => _querkontraktionsZahlE0Modul;
            set => _querkontraktionsZahlE0Modul = value;
        }
        public string Werkstoffbezeichnung
        {
            get => _werkstoffbezeichnung;
            set => _werkstoffbezeichnung = value;
        }

        /// <summary>
        /// Only metal + isotropic plastics
        /// </summary>
        public virtual int? GetRechnEModul_Bzw_MetallEModul()
        {
            // Orthotropic plastic does not override this, so it yields null.
            // InnenAußenTeil.GetOrCalcEModul uses CalcEModul for that case instead.
            return null;
        }
        /// <summary>
        /// Does nothing here, in metal and in orthotropic plastic; only IsotroperKunststoff stores
        /// the value.
        /// </summary>
        public virtual void SetRechnEModul(int? eModul)
        {

        }

        public virtual bool ValidateData(out string invalidInfo)
        {
            invalidInfo = null;
            // The name is checked before QuerkontraktionsZahlE0Modul, so only the first gap is
            // reported. The result is true exactly when no message was set.
            if (string.IsNullOrWhiteSpace(Werkstoffbezeichnung))
                invalidInfo = Language.Properties.Resources.Werkstoffbezeichnung_fehlt;
            else if (!_querkontraktionsZahlE0Modul.HasValue)
                invalidInfo = Language.Properties.Resources.es_fehlen_noch_Eingaben__Querkontraktionszahl_;
            return string.IsNullOrWhiteSpace(invalidInfo);
        }

        public virtual void ResetOtherInputValues()
        {
            _querkontraktionsZahlE0Modul = null;
        }
    }



    public class MetallWerkstoff : WerkstoffBase
    {
        private int? _eModul;
        public MetallWerkstoff() : base()
        {
            // The default name is bracketed, so it is never blank and passes the name check until
            // it is replaced.
            Werkstoffbezeichnung = "[" + Language.Properties.Resources.Metall + "]";
        }

        public override void ResetOtherInputValues()
        {
            base.ResetOtherInputValues();
            _eModul = null;
        }

        public int? EModul
        {
            get => _eModul;
            set => _eModul = value;
        }

        public override int? GetRechnEModul_Bzw_MetallEModul() => _eModul;

        public override bool ValidateData(out string invalidInfo)
        {
            if (!base.ValidateData(out invalidInfo)) return false;

            if (!_eModul.HasValue)
            {
                invalidInfo = Language.Properties.Resources.es_fehlen_noch_E_Modul_Werte;
                return false;
            }

            return true;
        }
    }

    public class IsotroperKunststoff : WerkstoffBase
    {
        /// <summary>
        /// Writable only through SetRechnEModul, because the property setter is private.
        /// GetRechnEModul_Bzw_MetallEModul returns this value rather than E0Modul.
        /// </summary>
        private int? _sekantenEModul;
        private int? _e0Modul;

        public IsotroperKunststoff() : base()
        {
            Werkstoffbezeichnung = "[" + Language.Properties.Resources.Kunststoff + "]";
        }

        public int? E0Modul
        {
            get => _e0Modul;
            set => _e0Modul = value;
        }
        public int? SekantenEModul
        {
            get => _sekantenEModul;
            private set => _sekantenEModul = value;
        }

        public override int? GetRechnEModul_Bzw_MetallEModul() => _sekantenEModul;

        public override bool ValidateData(out string invalidInfo)
        {
            if (!base.ValidateData(out invalidInfo)) return false;

            if (!_e0Modul.HasValue || !_sekantenEModul.HasValue)
            {
                invalidInfo = Language.Properties.Resources.es_fehlen_noch_E_Modul_Werte;
                return false;
            }

            return true;
        }

        public override void ResetOtherInputValues()
        {
            base.ResetOtherInputValues();
            _e0Modul = null;
            _sekantenEModul = null;
        }
        public override void SetRechnEModul(int? eModul)
        {
            SekantenEModul = eModul;
        }
    }

    public class OrthotroperKunststoff : WerkstoffBase
    {
        private int? _sekantenEModulAchsrichtung;
        private int? _sekantenEModulUmfangsrichtung;

        private int? _e0ModulAchsrichtung;
        private int? _e0ModulUmfangsrichtung;
        /// <summary>
        /// Clears all four direction-specific moduli along with the base value.
        /// </summary>
        public override void ResetOtherInputValues()
        {
            base.ResetOtherInputValues();
            _e0ModulAchsrichtung = null;
            _e0ModulUmfangsrichtung = null;
            _sekantenEModulAchsrichtung = null;
            _sekantenEModulUmfangsrichtung = null;
        }
        public OrthotroperKunststoff() : base()
        {
            Werkstoffbezeichnung = "[" + Language.Properties.Resources.Kunststoff + "]";
        }
        public int? E0Modul_Achsrichtung
        {
            get => _e0ModulAchsrichtung;
            set => _e0ModulAchsrichtung = value;
        }
        public int? E0Modul_Umfangsrichtung
        {
            get => _e0ModulUmfangsrichtung;
            set => _e0ModulUmfangsrichtung = value;
        }

        public int? SekantenEModul_Achsrichtung
        {
            get => _sekantenEModulAchsrichtung;
            set => _sekantenEModulAchsrichtung = value;
        }
        public int? SekantenEModul_Umfangsrichtung
        {
            get => _sekantenEModulUmfangsrichtung;
            set => _sekantenEModulUmfangsrichtung = value;
        }

        public override bool ValidateData(out string invalidInfo)
        {
            if (!base.ValidateData(out invalidInfo)) return false;

            // All four moduli must be present, although CalcEModul itself needs only the two
            // secant values.
            if (!_sekantenEModulAchsrichtung.HasValue || !_sekantenEModulUmfangsrichtung.HasValue ||
                !_e0ModulAchsrichtung.HasValue || !_e0ModulUmfangsrichtung.HasValue)
            {
                invalidInfo = Language.Properties.Resources.es_fehlen_noch_E_Modul_Werte;
                return false;
            }

            return true;
        }


        /// <summary>
        /// Combines the two secant moduli into one value as the fourth root of axial ×
        /// circumferential³, which weights the circumferential direction three times. Example:
        /// axial 1000 and circumferential 2000 give (1000 × 8·10⁹)^0.25 ≈ 1681.8, and the int cast
        /// truncates this to 1681.
        /// </summary>
        public int? CalcEModul()
        {
            // Returns null if either secant modulus is missing; the E0 values play no part.
            if (!_sekantenEModulAchsrichtung.HasValue || !_sekantenEModulUmfangsrichtung.HasValue)
                return null;

            return (int)Math.Pow(_sekantenEModulAchsrichtung.Value * Math.Pow(_sekantenEModulUmfangsrichtung.Value, 3), 0.25);
        }
    }
}
