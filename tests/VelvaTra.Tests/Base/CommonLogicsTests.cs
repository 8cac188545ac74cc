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
            // POM: 1.41 g/cm³, 0.31 W/(m·K), 1.465 J/(g·K) → √0.6403515 ≈ 0.8002 N/(mm·s^½·K)
            Assert.Equal(0.8002, ThermischeKennwerte.CalcWaermeeindringZahl(1.41, 0.31, 1.465).Value, 4);
            Assert.Null(ThermischeKennwerte.CalcWaermeeindringZahl(1.41, null, 1.465));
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
