using System.Linq;
using Telvibex.Common.Logics;
using VelvaTra.CalculationModules.Wpf.ViewModels;
using Xunit;
using static Telvibex.Common.Logics.Deformationskennwerte;

namespace VelvaTra.Tests.CalculationModules
{
    /// <summary>
    /// The calculation windows of the menu "Berechnungen" through their view models, set the way
    /// the windows' inputs set them (load profile picked from the view model's own list).
    /// </summary>
    public class CalcModulesTests
    {
        private static void SelectProfile(CalcModulesBaseViewModel viewModel, ETypeOfZeitverlaufsArt profile)
        {
            viewModel.SelectedZeitverlaufsart = viewModel.Zeitverlaufsarten.Single(m => m.Item2 == profile);
        }

        [Theory]
        [InlineData(ETypeOfZeitverlaufsArt.zügig_kurzzeitig, 1676.646)]
        [InlineData(ETypeOfZeitverlaufsArt.statisch_ruhend, 696.100)]
        public void EModulFürStatischeUndZügigeBelastung(ETypeOfZeitverlaufsArt profile, double erwartet)
        {
            // Secant modulus in tension/compression (the window's default): E0 3000 N/mm², heat
            // deflection 75 °C, 2 % strain, 40 °C, 1000 h under static load.
            var viewModel = new EModuleViewModel { E0Modul = 3000, WärmeformbeständTemperatur = 75, MaximaleDehnungProzent = 2, AnwendungsTemperatur = 40, Belastungszeit = 1000 };

            SelectProfile(viewModel, profile);

            Assert.Equal(erwartet, viewModel.ResultEModul.Value, 3);
        }

        [Fact]
        public void EModulStatischBrauchtDieBelastungszeit()
        {
            var viewModel = new EModuleViewModel { E0Modul = 3000, WärmeformbeständTemperatur = 75, MaximaleDehnungProzent = 2, AnwendungsTemperatur = 40 };
            SelectProfile(viewModel, ETypeOfZeitverlaufsArt.statisch_ruhend);

            Assert.True(viewModel.BelastungszeitErforderlich);
            Assert.Null(viewModel.ResultEModul);
        }

        [Fact]
        public void EModulIntermittierendTeiltDenZyklusNachDemLastZeitVerhältnis()
        {
            // Cycle 10 h, load-time ratio 0.6: 6 h under load, 4 h at low load; load ratio 0.25.
            // That gives the load correction 0.3, so 0.7 of the cycle acts as constant strain:
            // 3000 · exp(−0.001 · 19.9748 · 20) / (1 + 0.1 · 2) · (60 · 0.7 · 10 h)^−0.079899 = 1034.776.
            var viewModel = new EModuleViewModel { E0Modul = 3000, WärmeformbeständTemperatur = 75, MaximaleDehnungProzent = 2, AnwendungsTemperatur = 40 };
            SelectProfile(viewModel, ETypeOfZeitverlaufsArt.intermittierend_unterbrochen);
            viewModel.LastWechselzahl = 1;
            viewModel.LastZykluszeit = 10;
            viewModel.LastVerhältnis = 0.25;
            viewModel.LastZeitVerhältnis = 0.6;

            Assert.Equal(1034.776, viewModel.ResultEModul.Value, 3);
        }

        [Theory]
        [InlineData(ETypeOfDeformationsTyp.Zähhart_AusgeprägteVerstreckbarkeit, 3.8326)]
        [InlineData(ETypeOfDeformationsTyp.Sprödhart_Trennbruchversagen, 2.3954)]
        public void ZulässigeDehnungZügigFürZweiDeformationstypen(ETypeOfDeformationsTyp typ, double erwartet)
        {
            // Break/yield strain 10 %, heat deflection 75 °C, 1000 load cycles; the toughness
            // factor 0.8 (tough) or 0.5 (brittle) scales the permissible strain.
            var viewModel = new ZulässigeDehnungViewModel { DeformationsType = typ, BruchStreckgrenzDehnung = 10, WärmeformbeständTemperatur = 75, LastWechselzahl = 1000 };

            SelectProfile(viewModel, ETypeOfZeitverlaufsArt.zügig_kurzzeitig);

            Assert.Equal(erwartet, viewModel.ResultZulässigeDehnung.Value, 4);
        }

        [Fact]
        public void ZulässigeDehnungIntermittierendBrauchtDasLastZeitVerhältnis()
        {
            var viewModel = new ZulässigeDehnungViewModel { DeformationsType = ETypeOfDeformationsTyp.Zähhart_AusgeprägteVerstreckbarkeit, BruchStreckgrenzDehnung = 10, WärmeformbeständTemperatur = 75 };
            SelectProfile(viewModel, ETypeOfZeitverlaufsArt.intermittierend_unterbrochen);
            viewModel.LastWechselzahl = 1;
            viewModel.LastZykluszeit = 10;
            viewModel.LastVerhältnis = 0.25;

            Assert.Null(viewModel.ResultZulässigeDehnung);

            viewModel.LastZeitVerhältnis = 0.6;

            var erwartet = CalcZulässigeDehnungProzent_ZVA_Intermittierend(ETypeOfDeformationsTyp.Zähhart_AusgeprägteVerstreckbarkeit, 10, 75, 0.3, 1, 10, "");
            Assert.Equal(erwartet.Value, viewModel.ResultZulässigeDehnung.Value, 6);
        }
    }
}
