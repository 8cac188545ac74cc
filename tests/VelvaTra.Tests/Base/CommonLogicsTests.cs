using Telvibex.Common.Logics;
using Xunit;
using static Telvibex.Common.Logics.LogicDefinitions;

namespace VelvaTra.Tests.Base
{
    public class CommonLogicsTests
    {
        [Fact]
        public void HeatPenetrationCoefficientIsRootOfDensityConductivityAndHeatCapacity()
        {
            // POM: 1410 kg/m³, 0.31 W/(m·K), 1465 J/(kg·K) → √640,351.5 ≈ 800.2
            Assert.Equal(800.22, ThermischeKennwerte.CalcWaermeeindringZahl(1410, 0.31, 1465).Value, 2);
            Assert.Null(ThermischeKennwerte.CalcWaermeeindringZahl(1410, null, 1465));
        }

        [Theory]
        [InlineData(EKunststoffeWerkstoffGruppe.TeilkristallineTP_Und_TPE_ShoreDGrößer60, false, 0.2, 0.4)]
        [InlineData(EKunststoffeWerkstoffGruppe.TeilkristallineTP_Und_TPE_ShoreDGrößer60, true, 0.1, 0.2)]
        [InlineData(EKunststoffeWerkstoffGruppe.AmorpheTP_Und_TPE_ShoreDBis60, true, 0.6, 0.8)]
        public void DryFrictionRangeAgainstSteelFollowsTheMaterialGroup(EKunststoffeWerkstoffGruppe gruppe, bool zusatzstoffe, double von, double bis)
        {
            Verschleisskennwerte.GetOrientierungsWerte_ReibungsKoeffizientTrockengleitreibungPolymerStahl(zusatzstoffe, gruppe, out var v, out var b);
            Assert.Equal(von, v);
            Assert.Equal(bis, b);
            Verschleisskennwerte.GetOrientierungsMittelWert_ReibungsKoeffizientTrockengleitreibungPolymerStahl(zusatzstoffe, gruppe, out var mittel);
            Assert.Equal((von + bis) / 2, mittel.Value, 10);
        }
    }
}
