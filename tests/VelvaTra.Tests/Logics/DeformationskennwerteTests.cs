using Telvibex.Common.Logics;
using Xunit;
using static Telvibex.Common.Logics.Deformationskennwerte;

namespace VelvaTra.Tests.Logics
{
    public class DeformationskennwerteTests
    {
        // HDT 75 °C: tb = 1000 · ln 3 / 55 = 19.9748, db = 0.004 · tb = 0.079899.
        [Fact]
        public void Beiwerte_AusWaermeformbestaendigkeit()
        {
            CalcOrGetTemperaturUndDeformationsBeiwert(75, out double tb, out double db);
            Assert.Equal(19.9748, tb, 4);
            Assert.Equal(0.079899, db, 6);
            Assert.Equal(0.81873, Calc_Temperaturfaktor(10, 40), 5);
        }

        // The reduction factors hand their product back through the ref argument (the gear logic
        // reads it); the strain of the calculation module's zügig path is CalcModulesTests'.
        [Fact]
        public void ReduktionsFaktorenZVA_Zuegig_GebenIhrProduktZurueck()
        {
            CalcOrGetTemperaturUndDeformationsBeiwert(75, out double iTemp, out double tmp);
            double? k_K = null;
            double psi_t = 0;
            CalcOrGetReduktionsFaktorenZVA_Zuegig(tmp, 1000, ref k_K, ref psi_t, ref iTemp, "");
            Assert.Equal(k_K.Value * psi_t, iTemp, 10);
        }

        // 10 %, HDT 75, one profile each: statisch 1000 h (brittle), intermittierend β 0.3,
        // 100 cycles of 10 h (limited deformability), schwellend and wechselnd 10^6 cycles at 10 Hz.
        [Theory]
        [InlineData(ETypeOfZeitverlaufsArt.statisch_ruhend, 2.07587)]
        [InlineData(ETypeOfZeitverlaufsArt.intermittierend_unterbrochen, 1.92186)]
        [InlineData(ETypeOfZeitverlaufsArt.schwingend__schwellend, 1.97235)]
        [InlineData(ETypeOfZeitverlaufsArt.schwingend__wechselnd, 1.20981)]
        public void ZulaessigeDehnung_JeZeitverlaufsart(ETypeOfZeitverlaufsArt zeitverlaufsArt, double erwartet)
        {
            double? dehnung = null;
            switch (zeitverlaufsArt)
            {
                case ETypeOfZeitverlaufsArt.statisch_ruhend:
                    dehnung = CalcZulässigeDehnungProzent_ZVA_Statisch(10, ETypeOfDeformationsTyp.Sprödhart_Trennbruchversagen, 75, 1000);
                    break;
                case ETypeOfZeitverlaufsArt.intermittierend_unterbrochen:
                    dehnung = CalcZulässigeDehnungProzent_ZVA_Intermittierend(ETypeOfDeformationsTyp.Zähhart_BegrenzteVerformbarkeit, 10, 75, 0.3, 100, 10, "");
                    break;
                case ETypeOfZeitverlaufsArt.schwingend__schwellend:
                    dehnung = CalcZulässigeDehnungProzent_ZVA_Schwellend(ETypeOfDeformationsTyp.Zähhart_AusgeprägteVerstreckbarkeit, 10, 75, 1e6, 10, "");
                    break;
                case ETypeOfZeitverlaufsArt.schwingend__wechselnd:
                    dehnung = CalcZulässigeDehnungProzent_ZVA_Wechselnd(ETypeOfDeformationsTyp.Zähhart_AusgeprägteVerstreckbarkeit, 10, 75, 1e6, 10, "");
                    break;
            }
            Assert.Equal(erwartet, dehnung.Value, 5);
        }

        // Compression 2 % / ν 0.4 = 5 %.
        [Fact]
        public void Stauchung_Und_Spannung()
        {
            Assert.Equal(5.0, CalcZulaessigeStauchung(2.0, 0.4), 10);
        }

        // E0 3000 at 40 °C, HDT 75, 2 % strain: the start tangent without linearity (the secant
        // modulus in tension, zügig and static, is CalcModulesTests' E-modulus window).
        [Fact]
        public void EModulAbschaetzung()
        {
            Assert.Equal(2011.975, EModulBerechnung_Abschätzung_ZVA_Zügig(3000, 75, 2, 40, ETypeOfDeformationsModul.StartTangentenModul).Value, 3);
        }

        // The steps of the guide texts: < 300 → 0.50, 300 … < 1200 → 0.45, 1200 … < 2000 → 0.40,
        // 2000 … 3300 → 0.35, > 3300 → 0.30 (the ABS button 2300, the GE(HI)PS button 3600).
        [Theory]
        [InlineData(299, false, 0.5)]
        [InlineData(300, true, 0.45)]
        [InlineData(1999, false, 0.4)]
        [InlineData(2300, false, 0.35)]
        [InlineData(3300, true, 0.35)]
        [InlineData(3600, false, 0.3)]
        public void Querkontraktionszahl(int modul, bool langzeit, double erwartet)
        {
            Assert.Equal(erwartet, GetQuerkontrationsZahlKunststoffe(modul, langzeit).Value, 10);
        }
    }
}
