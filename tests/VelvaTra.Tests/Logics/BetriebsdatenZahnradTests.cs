/*
 * Checks the gear operating-data functions by calling each static function with fixed inputs and
 * comparing its result to a value worked by hand. The functions covered are pitch-line speed, the
 * signed tooth ratio, load cycles and the power–torque conversion, the run-time factor,
 * lubrication factors with the friction losses built on them, the dry friction coefficient per
 * pairing, the housing's heat resistance and the heat penetration number. The tests share no
 * state, so they can run in any order.
 */
using Telvibex.Common.Logics;
using Xunit;
using static Telvibex.Common.Logics.BetriebsdatenZahnrad;

namespace VelvaTra.Tests.Logics
{
    public class BetriebsdatenZahnradTests
    {
        // mn 1, z1 20, 3000 1/min: v = π · 20 · 3000 / 60000 = 3.14159 m/s.
        [Fact]
        public void Teilkreisgeschwindigkeit()
        {
            Assert.Equal(3.14159, TeilkreisGeschwindigkeit(1, 20, 3000, 0).Value, 5);
        }

        [Theory]
        [InlineData(ETypeOfGetriebeStufe.Aussenrad_Stufe, 2.0)]
        [InlineData(ETypeOfGetriebeStufe.Innenrad_Stufe, -2.0)]
        public void ZaehneZahlVerhaeltnis_VorzeichenJeStufe(ETypeOfGetriebeStufe stufe, double erwartet)
        {
            // z2 40 over z1 20 gives 2. The inline data expect the internal gear stage to carry
            // the same ratio with a negative sign.
            Assert.Equal(erwartet, ZaehneZahlVerhaeltnis(40, 20, stufe).Value, 10);
        }

        // 1000 h at 100 1/min = 6 000 000 cycles; 10 N·m at 1000 1/min = 1047.2 W and 20 N·m at 500.
        [Fact]
        public void Lastwechsel_Leistung_Drehmoment()
        {
            // The expected value is a long literal, so Assert.Equal compares integers. The cycle
            // count is 1000 h · 60 min · 100 1/min.
            Assert.Equal(6000000L, CalcLastwechselzahl(1000, 100));
            // P = M · 2π · n / 60 = 10 · 2π · 1000 / 60. The out argument returns the wheel
            // torque, which is scaled by the speed ratio 1000 / 500 = 2.
            Assert.Equal(1047.1976, CalcGetriebeNennLeistung(1000, 10, 500, out double? drehmomentRad).Value, 4);
            Assert.Equal(20.0, drehmomentRad.Value, 10);
            // This feeds the power from the previous call back in, so the two functions must
            // round-trip to 4 places.
            CalcDrehmoment(1047.1976, 1000, 500, out double? mRitzel, out double? mRad);
            Assert.Equal(10.0, mRitzel.Value, 4);
            Assert.Equal(20.0, mRad.Value, 4);
        }

        /// <summary>
        /// Continuous running takes no duty cycle (null) and expects the neutral factor 1.
        /// Interrupted running at 50 % expects 0.64171.
        /// </summary>
        [Theory]
        [InlineData(ETypeOfGetriebeLaufzeit.durchgaengige_Getriebelaufzeit, null, 1.0)]
        [InlineData(ETypeOfGetriebeLaufzeit.UnterbrocheneGetriebelaufzeit, 50, 0.64171)]
        public void LaufzeitFaktor(ETypeOfGetriebeLaufzeit laufzeit, int? einschaltdauer, double erwartet)
        {
            Assert.Equal(erwartet, CalcLaufzeitFaktor(laufzeit, einschaltdauer).Value, 5);
        }

        // Niemann loss factor for z1 20, z2 40, spur, standard teeth: ε1 0.77842, ε2 0.85677,
        // H_V = π · 3 / 40 · (1 − 1.63519 + ε1² + ε2²) = 0.166065; 1000 W give P · μ · H_V.
        [Theory]
        [InlineData(ETypeOfSchmierung.Einmalfettschmierung, 0.8, 0.09)]
        [InlineData(ETypeOfSchmierung.Trockenlauf, 0.6, 0.35)]
        public void Schmierung_EinflussfaktorUndReibungsverluste(ETypeOfSchmierung schmierung, double faktor, double reibwert)
        {
            Assert.Equal(faktor, GetSchmierstoffEinflussFaktor(schmierung).Value, 10);
            // For dry running, the plastic/plastic pairing takes the larger of 0.25 and 0.35, as
            // in Trockenlauf_ReibwertJePaarung. With one-time grease lubrication, the expected
            // 0.09 does not depend on these values.
            double? verluste = CalculateReibungsverluste(schmierung, ETypeOfGetriebeStufe.Aussenrad_Stufe, 1000, ETypeOfZahnPaarung.KunststoffKunststoff,
                0.25, 0.35, null, 20, 40, 1, 0);
            // Example for dry running: 1000 · 0.35 · 0.166065 = 58.12 W.
            Assert.Equal(1000 * reibwert * 0.166065, verluste.Value, 3);
        }

        // An entered coefficient wins; the internal stage (u = −3) has the smaller loss factor
        // π · (−2) / (20 · −3) · (1 − ε_α + ε1² + ε2²) = 0.107661.
        [Fact]
        public void Reibungsverluste_InnenradStufe_MitEingegebenemReibwert()
        {
            // Here the pairing and both material coefficients are null, so only the entered 0.1
            // can apply: 1000 · 0.1 · 0.107661 = 10.7661 W.
            double? verluste = CalculateReibungsverluste(ETypeOfSchmierung.Trockenlauf, ETypeOfGetriebeStufe.Innenrad_Stufe, 1000, null, null, null, 0.1, 20, 60, 1, 0);
            Assert.Equal(10.7661, verluste.Value, 3);
        }

        /// <summary>
        /// Plastic/plastic takes the larger value. Plastic/metal takes the pinion's value with the
        /// wheel's left null, and metal/plastic takes the wheel's value with the pinion's left
        /// null.
        /// </summary>
        [Theory]
        [InlineData(ETypeOfZahnPaarung.KunststoffKunststoff, 0.3, 0.4, 0.4)]
        [InlineData(ETypeOfZahnPaarung.KunststoffMetall, 0.3, null, 0.3)]
        [InlineData(ETypeOfZahnPaarung.MetallKunststoff, null, 0.4, 0.4)]
        public void Trockenlauf_ReibwertJePaarung(ETypeOfZahnPaarung paarung, double? ritzel, double? rad, double erwartet)
        {
            Assert.Equal(erwartet, ReibWertTrockenlauf(paarung, ritzel, rad).Value, 10);
        }

        [Theory]
        [InlineData(ETypeOfGetriebeAbschirmung.offenesGetriebe, 0.0)]
        [InlineData(ETypeOfGetriebeAbschirmung.teilgeschlossenesGetriebe, 0.066667)]
        public void WaermeUebergangsWiderstandGehaeuse(ETypeOfGetriebeAbschirmung abschirmung, double erwartet)
        {
            // The open gear adds no resistance. The partly closed gear with the second argument
            // 0.5 expects 0.066667.
            Assert.Equal(erwartet, GetWaermeUbergangsWiderstandGehaeuse(abschirmung, 0.5).Value, 6);
        }

        // Partly crystalline rows of the guide table: (0.7 + 0.9 + 0.6 + 0.8 + 0.6 + 0.6 + 0.8) / 7.
        [Theory]
        [InlineData(LogicDefinitions.EKunststoffeWerkstoffGruppe.TeilkristallineTP_Und_TPE_ShoreDGrößer60, 0.714286)]
        [InlineData(LogicDefinitions.EKunststoffeWerkstoffGruppe.AmorpheTP_Und_TPE_ShoreDGrößer60, 0.532963)]
        public void WaermeEindringZahl_JeWerkstoffgruppe(LogicDefinitions.EKunststoffeWerkstoffGruppe gruppe, double erwartet)
        {
            // Example for the first row: 5.0 / 7 = 0.714286.
            Assert.Equal(erwartet, BasisdatenZahnrad.GetWaermeEindringZahl(gruppe).Value, 6);
        }
    }
}
