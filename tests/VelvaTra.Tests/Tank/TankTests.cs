/*
 * These tests drive the tank design workflow the way the UI does. Each test sets its inputs
 * through a ProjectViewModel built on a project that a TankInteractor creates, then asks that
 * interactor to calculate, save or load, and checks the results. All tests share the process-wide
 * PrismServiceManager container, which the constructor fills before each test. Some tests replace
 * the logger in that container for a moment or subscribe to its event aggregator. The
 * ProjectViewModel must be built after these registrations, because its setters consult the
 * demo-version provider and the dependent-properties provider.
 */
using System;
using System.IO;
using Telvibex.Common.Provider;
using Telvibex.Common.Wpf.Applications.DataExchange;
using Telvibex.LoggingService;
using Telvibex.PrismServices;
using VelvaTra.Tank.Domain;
using VelvaTra.Tank.Domain.BelastungData;
using VelvaTra.Tank.Ui;
using VelvaTra.Tank.Ui.Provider;
using VelvaTra.Tank.Ui.Shared;
using VelvaTra.Tank.Ui.Shared.DomainItems;
using VelvaTra.Tank.Ui.ViewModels;
using Xunit;

namespace VelvaTra.Tests.Tank
{
    /// <summary>
    /// Tank jobs as MainViewTank joins them: the interactor creates, loads and saves the project,
    /// the project view model takes the inputs (demo mode, the licence refuses), the interactor
    /// calculates. One class, so the tests share the process-wide container one after another.
    /// </summary>
    public class TankTests
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test method, so both registrations
        /// run again before every test, including after a test that switched the hints off.
        /// </summary>
        public TankTests()
        {
            // as Bootstrapper.RegisterTypes and MainViewTank.PrismRegisterUiAndServices do
            PrismServiceManager.Instance.RegisterInstance(new TankDemoVersionProvider());
            // It is registered under the interface because the hint test resolves it by
            // IDependendPropertiesProvider.
            PrismServiceManager.Instance.RegisterInstance<IDependendPropertiesProvider>(new DependendPropertiesProvider());
        }

        /// <summary>
        /// Water (1.0 g/cm³), 2000 mm diameter, 2600 mm fill height: wall pressure 25 506 N/m².
        /// </summary>
        private static ProjectViewModel StaticProject(TankInteractor interactor, double zulDehnung, int sekantenModul, double? durchmesser = 2000)
        {
            // Passing true first gives a static-load project, while the intermittent tests pass
            // false. The second argument picks the isotropic material, as the local Project
            // function in the orthotropic test shows.
            var viewModel = new ProjectViewModel(interactor.CreateNewProject(true, true, false));
            viewModel.Durchmesser = durchmesser;
            viewModel.DichteDerFlüssigkeit = 1.0;
            // The fill height goes in through a method rather than a property. At 1000 kg/m³, 9.81
            // m/s² and 2.6 m it gives the 25 506 N/m² wall pressure that the assertions expect.
            viewModel.SetStatischeFüllstandshöhe(2600);
            viewModel.ZulässigeDehnung = zulDehnung;
            viewModel.SekantenModulZug = sekantenModul;
            viewModel.Querkontraktionszahl_Statisch = 0.4;
            return viewModel;
        }

        /// <summary>
        /// Boiler formula σ = p·D/(2·s), with p = 0.025506 N/mm² and D = 2000 mm. For s = 8 mm this
        /// gives 51.012/16 = 3.18825 N/mm², and for s = 4 mm it gives 6.3765 N/mm².
        /// </summary>
        private static double Kesselformel(double wanddicke) => 25506e-6 * 2000 / (2 * wanddicke);

        [Theory]
        [InlineData(8.0, true)]
        [InlineData(4.0, false)]
        public void Static_load_gives_minimum_wall_thickness_maximum_stress_and_the_strength_check(double gewählteWanddicke, bool nachweis)
        {
            var interactor = new TankInteractor();
            // A permitted strain of 0.5 % and a secant modulus of 800 N/mm² give σzul = 4 N/mm².
            // The minimum wall is then 0.025506·2000/8 = 6.3765 mm, so 8 mm passes the check and 4
            // mm fails it.
            var viewModel = StaticProject(interactor, 0.5, 800);
            viewModel.GewählteWanddicke = gewählteWanddicke;

            // The calculation reads the interactor's own project reference, which is the same
            // project the view model was built on.
            var results = interactor.Calculation(interactor.GetDmiProjectReference());

            // 25 506 N/m² divided by 10⁶ gives N/mm². The comparison runs to 6 decimal places.
            Assert.Equal(0.025506, results.MaximalerWanddruck_NproMm2.Value, 6);
            Assert.Equal(4.0, results.ZulässigeSpannung.Value, 9);               // 0.5 % of 800 N/mm²
            Assert.Equal(25506e-6 * 2000 / 8.0, results.MindestWanddicke.Value, 6); // p·D/(2·σzul)
            // No temperature is set in this test, so 23 is the value the newly created project
            // carries.
            Assert.Equal(23.0, results.AnwendungsTemperatur);
            Assert.Equal(nachweis, results.FestigkeitsNachweis);
            // slenderness below 70: the bottom holds the wall back, the iterated correction factor
            // lowers the stress under the boiler formula
            Assert.True(results.MaximaleSpannung < Kesselformel(gewählteWanddicke) - 1e-9);
        }

        /// <summary>
        /// A slender wall (σzul 12 N/mm², minimum wall 2.1 mm, Ω ≈ 71) keeps the correction factor 1:
        /// the boiler formula's stress.
        /// </summary>
        [Fact]
        public void Slenderness_above_70_keeps_the_correction_factor_1()
        {
            var interactor = new TankInteractor();
            // A 1.0 % strain on 1200 N/mm² gives σzul = 12 N/mm². The minimum wall is then
            // 0.025506·2000/24 ≈ 2.1255 mm, which makes the wall slender.
            var viewModel = StaticProject(interactor, 1.0, 1200);
            viewModel.GewählteWanddicke = 8.0;

            var results = interactor.Calculation(interactor.GetDmiProjectReference());

            // Without a correction, the stress equals the boiler formula at 8 mm, which is 3.18825
            // N/mm².
            Assert.Equal(Kesselformel(8.0), results.MaximaleSpannung.Value, 9);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void A_changed_E_modulus_gives_a_hint_unless_hints_are_switched_off(bool eingeschaltet)
        {
            var viewModel = new ProjectViewModel(new TankInteractor().CreateNewProject(true, true, false));
            // MainViewTank switches the hints off while it loads a project
            PrismServiceManager.Instance.Resolve<IDependendPropertiesProvider>().EnablePropertyChangedEvents(eingeschaltet);

            // The hint is expected only when the provider lets property-changed events through.
            viewModel.E0ModulIsotroperWerkstoff = 5000;

            // Notes may be null. The null-conditional call together with == true counts a null
            // list as having no hint.
            Assert.Equal(eingeschaltet, viewModel.Notes?.Contains(VelvaTra.Language.Properties.Resources.des_E0_Moduls) == true);
        }

        [Theory]
        [InlineData(2500.0, 1.1, 1900.0, 1.1)]
        [InlineData(2000.0, 1.5, 2000.0, 1.0)]
        public void Demo_version_resets_diameter_and_density_outside_its_range(double durchmesser, double dichte, double erwarteterDurchmesser, double erwarteteDichte)
        {
            var viewModel = new ProjectViewModel(new TankInteractor().CreateNewProject(true, true, false));

            // In the first row, 2500 mm is outside the demo range and comes back as 1900 mm, while
            // the density 1.1 is kept. In the second row, 2000 mm is kept and the density 1.5
            // falls back to 1.0.
            viewModel.Durchmesser = durchmesser;
            viewModel.DichteDerFlüssigkeit = dichte;

            Assert.Equal(erwarteterDurchmesser, viewModel.Durchmesser);
            Assert.Equal(erwarteteDichte, viewModel.DichteDerFlüssigkeit);
        }

        [Theory]
        [InlineData(2600, 2600)]
        [InlineData(3000, 2800)]
        public void Load_schema_dialog_holds_the_fill_height_to_the_demo_range(int füllhöhe, int erwartet)
        {
            var dmiProject = new TankInteractor().CreateNewProject(true, true, false);
            // The stored load data gets the unclamped height, so a value of 3000 really reaches
            // the dialog.
            dmiProject.BelastungStatisch.CreateFirstBelastungsDaten(füllhöhe);

            var dialog = new VelvaTra.Tank.Ui.ViewModels.Statisch.Stat_BelastungsSchemaViewModel(dmiProject);

            // The dialog shows a height of at most 2800. A stored 3000 is displayed as 2800, and
            // 2600 stays 2600.
            Assert.Equal(erwartet, dialog.StatischeFüllstandshöhe);
            // Only the displayed value is clamped. The project's original load data keeps the
            // height that was entered.
            Assert.Equal(füllhöhe, dialog.OriginalData[0].Füllhöhe);
        }

        private static DmiIntermittBelastungsZyklus AddCycle(ProjectViewModel viewModel, TankInteractor interactor, int maxFüllhöhe)
        {
            // as ItemsControlLastZyklen.Hinzufügen_OnClick, then the inputs as the cycle view binds them
            var cycle = new DmiIntermittBelastungsZyklus(new IntermittBelastungsZyklus { Zyklenzahl = 1 });
            // The cycle is completed against the interactor's project before Init and before it
            // joins the collection. The out value is not needed here.
            cycle.CalcAndSetZyklusMembers(interactor.GetProjectInstance(), null, out _);
            cycle.Init();
            viewModel.AddBelastungsZyklusIntermitt(cycle);
            // This copies the view model's cycle collection into the project. Only after this step
            // do the calculation and the count of cycles see the new cycle.
            viewModel.SyncProjectBelastungsZyklenFromMyCollection_Intermitt();

            // The inputs are set after the cycle is in the project, so they change the same cycle
            // object that the project holds.
            cycle.BelastungsZyklus.Zyklenzahl = 500;
            // The maximum fill height is set on the item, while the other values are set on the
            // underlying cycle.
            cycle.BelastungsZyklusMaxFüllhöhe = maxFüllhöhe;
            cycle.BelastungsZyklus.MinFüllhöhe = 500;
            cycle.BelastungsZyklus.LastZeitBeiMaximalerFüllhöhe = 10;
            cycle.BelastungsZyklus.LastZeitBeiMinimalerFüllhöhe = 10;
            cycle.BelastungsZyklus.Temperatur = 23;
            cycle.BelastungsZyklus.ZulDehnungInputProzent = 0.5;
            cycle.BelastungsZyklus.SekantenModulInput = 800;
            cycle.BelastungsZyklus.QuerkontraktionsZahlInput = 0.4;
            return cycle;
        }

        [Theory]
        [InlineData(2400, 2800)]
        [InlineData(2800, 2400)]
        public void Intermittent_load_takes_the_cycle_with_the_largest_minimum_wall_thickness(int ersteFüllhöhe, int zweiteFüllhöhe)
        {
            var interactor = new TankInteractor();
            // This creates an intermittent-load project, where the cycles carry the fill heights
            // and the material values.
            var viewModel = new ProjectViewModel(interactor.CreateNewProject(false, true, false));
            viewModel.Durchmesser = 2000;
            viewModel.DichteDerFlüssigkeit = 1.0;
            viewModel.GewählteWanddicke = 8.0;
            // The two rows swap the order of the cycles, so picking the governing cycle cannot
            // depend on its position in the list.
            var erster = AddCycle(viewModel, interactor, ersteFüllhöhe);
            var zweiter = AddCycle(viewModel, interactor, zweiteFüllhöhe);

            var results = interactor.Calculation(interactor.GetDmiProjectReference());

            // The cycle with the higher maximum fill height has the higher wall pressure. It
            // therefore needs the larger minimum wall and must decide the result.
            var maßgebend = ersteFüllhöhe > zweiteFüllhöhe ? erster : zweiter;
            var anderer = maßgebend == erster ? zweiter : erster;
            Assert.Equal(2, interactor.GetProjectInstance().BelastungIntermittierend.BelastungsZyklen.Count);
            Assert.Equal(maßgebend.MindestWanddicke, results.MindestWanddicke);
            Assert.True(anderer.MindestWanddicke < results.MindestWanddicke);
            // The wall pressure follows the governing 2800 mm height: 1.0·9.81·2800·10⁻⁶ =
            // 0.027468 N/mm².
            Assert.Equal(1.0 * 9.81 * 2800 * 1e-6, results.MaximalerWanddruck_NproMm2.Value, 9);
        }

        [Fact]
        public void A_cycle_without_cycle_count_leaves_the_service_time_open()
        {
            var interactor = new TankInteractor();
            var viewModel = new ProjectViewModel(interactor.CreateNewProject(false, true, false));
            AddCycle(viewModel, interactor, 2600);
            // The cycle count is nullable. One cycle without a count is enough to leave the total
            // service time null, even though the other cycle has 500.
            AddCycle(viewModel, interactor, 2600).BelastungsZyklus.Zyklenzahl = null;

            Assert.Null(viewModel.AnwendungsBetriebszeit);
        }

        [Fact]
        public void A_cycle_change_is_published_once()
        {
            // The cycle is not added to any project. Only Init is needed for it to publish its
            // changes.
            var cycle = new DmiIntermittBelastungsZyklus(new IntermittBelastungsZyklus());
            cycle.Init();
            var published = 0;
            // Subscriptions from earlier tests stay on the shared aggregator. The reference filter
            // counts only this test's cycle, and a count above 1 would mean that the change was
            // published more than once.
            PrismServiceManager.Instance.Resolve<Prism.Events.IEventAggregator>()
                .GetEvent<VelvaTra.Tank.Prism.IntermittZyklusDataChangedEvent>().Subscribe(z => { if (z == cycle.BelastungsZyklus) published++; });

            cycle.BelastungsZyklus.Temperatur = 30;

            Assert.Equal(1, published);
        }

        [Fact]
        public void A_cycle_item_given_another_cycle_follows_that_one()
        {
            var cycle = new DmiIntermittBelastungsZyklus(new IntermittBelastungsZyklus());
            var old = cycle.BelastungsZyklus;
            // The item is given a new cycle. From now on, only changes to the new cycle should
            // reach the event.
            cycle.BelastungsZyklus = new IntermittBelastungsZyklus();
            var published = new System.Collections.Generic.List<IntermittBelastungsZyklus>();
            PrismServiceManager.Instance.Resolve<Prism.Events.IEventAggregator>()
                .GetEvent<VelvaTra.Tank.Prism.IntermittZyklusDataChangedEvent>().Subscribe(published.Add);

            // The change to the replaced cycle must not be published. The list then has to hold
            // exactly the new cycle, once.
            old.Temperatur = 30;
            cycle.BelastungsZyklus.Temperatur = 40;

            Assert.Equal(new[] { cycle.BelastungsZyklus }, published);
        }

        [Fact]
        public void A_changed_circumferential_modulus_gives_the_cycles_a_new_secant_modulus_suggestion()
        {
            var interactor = new TankInteractor();
            // This creates an orthotropic material, so the secant-modulus suggestion is derived
            // from the two directional E moduli.
            var viewModel = new ProjectViewModel(interactor.CreateNewProject(false, false, false));
            viewModel.WärmeformbeständigkeitsTemperaturHDTA = 80;
            viewModel.E0ModulAchsrichtung = 4000;
            viewModel.E0ModulUmfangsrichtung = 9000;
            var cycle = AddCycle(viewModel, interactor, 2600);
            // The suggestion is read before the change, and Assert.NotNull makes sure that one
            // existed to compare against.
            var before = cycle.Sekantenmodul_Vorschlag;

            // Lowering the circumferential modulus must reach the cycles that are already in the
            // collection, without calling any recalculation by hand.
            viewModel.E0ModulUmfangsrichtung = 4000;

            Assert.NotNull(before);
            Assert.NotEqual(before, cycle.Sekantenmodul_Vorschlag);
        }

        [Fact]
        public void After_a_print_preview_the_cycle_suggestions_read_the_edited_material()
        {
            var interactor = new TankInteractor();
            var viewModel = new ProjectViewModel(interactor.CreateNewProject(false, true, false));
            viewModel.BruchStreckgrenzDehnung = 10;
            // The deformation type, the breaking or yield strain and the HDT-A are set so that the
            // cycle can offer a permitted strain suggestion.
            viewModel.DeformationsType = Telvibex.Common.Logics.Deformationskennwerte.ETypeOfDeformationsTyp.Zähhart_BegrenzteVerformbarkeit;
            viewModel.WärmeformbeständigkeitsTemperaturHDTA = 80;
            var cycle = AddCycle(viewModel, interactor, 2600);
            var before = cycle.ZulDehnungProzent_Vorschlag;

            // as MainViewTank.PrintPreview builds the preview of a clone
            new PrintPreviewViewModel(interactor.GetProjectInstance().Clone(), new ProjectManagementBaseData());
            viewModel.WärmeformbeständigkeitsTemperaturHDTA = 120;
            // The suggestion is recalculated by hand here. It has to see the HDT-A of 120 that was
            // set on the edited project after the preview.
            cycle.CalculateAndNotify_Vorschlagswerte();

            Assert.NotNull(before);
            Assert.NotEqual(before, cycle.ZulDehnungProzent_Vorschlag);
        }

        [Theory]
        [InlineData(4000, 9000, 6000)]
        [InlineData(50000, 50000, 50000)]
        public void Orthotropic_material_uses_the_geometric_mean_of_both_E_moduli(int axial, int umfang, int mittel)
        {
            // Both projects get the same fill height, HDT-A and strain, so only the E modulus
            // input differs between them.
            ProjectViewModel Project(bool isotrop)
            {
                var viewModel = new ProjectViewModel(new TankInteractor().CreateNewProject(true, isotrop, false));
                viewModel.SetStatischeFüllstandshöhe(2600);
                viewModel.WärmeformbeständigkeitsTemperaturHDTA = 80;
                viewModel.ZulässigeDehnung = 0.5;
                return viewModel;
            }
            var isotroper = Project(true);
            // The isotropic project receives the expected mean directly. For example, √(4000·9000)
            // = √36 000 000 = 6000, and two equal moduli of 50 000 give 50 000 back.
            isotroper.E0ModulIsotroperWerkstoff = mittel;
            var orthotroper = Project(false);
            orthotroper.E0ModulAchsrichtung = axial;
            orthotroper.E0ModulUmfangsrichtung = umfang;

            Assert.NotNull(isotroper.DmiProjectReference.Sekantenmodul_Vorschlag_Statisch);
            Assert.Equal(isotroper.DmiProjectReference.Sekantenmodul_Vorschlag_Statisch, orthotroper.DmiProjectReference.Sekantenmodul_Vorschlag_Statisch);
        }

        [Fact]
        public void A_saved_project_opened_again_gives_the_same_results()
        {
            // The N format gives a GUID of 32 hex digits. Each run therefore writes its own file,
            // and the finally block deletes it.
            var filePath = Path.Combine(Path.GetTempPath(), $"tank-{Guid.NewGuid():N}.json");
            try
            {
                var interactor = new TankInteractor();
                var viewModel = StaticProject(interactor, 0.5, 800);
                viewModel.GewählteWanddicke = 8.0;
                var before = interactor.Calculation(interactor.GetDmiProjectReference());
                // This writes the project to the file path given in the base data, together with
                // the name and the editor.
                interactor.SaveUpdatedProjectManagementData(new ProjectManagementBaseData { Name = "Behälter 1", Bearbeiter = "A", FilePath = filePath });

                var opened = new TankInteractor();
                // A fresh interactor loads the file, so no state from the first interactor can be
                // part of the result. The callback is null because the file is valid.
                var dmiProject = opened.LoadProject(filePath, out var dataVersion, null);
                var after = opened.Calculation(dmiProject);

                // The saved file is expected to carry the data version 1.0.
                Assert.Equal("1.0", dataVersion);
                Assert.Equal("Behälter 1", dmiProject.Project.Name);
                // The material has to come back as the concrete isotropic type. Otherwise the
                // calculation would use a different material branch.
                Assert.IsType<IsotroperWerkstoff>(dmiProject.Project.Werkstoff);
                Assert.Equal(before.MindestWanddicke, after.MindestWanddicke);
                Assert.Equal(before.MaximaleSpannung, after.MaximaleSpannung);
                Assert.Equal(before.ZulässigeSpannung, after.ZulässigeSpannung);
            }
            finally
            {
                File.Delete(filePath);
            }
        }

        [Fact]
        public void Save_after_open_writes_to_the_opened_file()
        {
            var filePath = Path.Combine(Path.GetTempPath(), $"tank-{Guid.NewGuid():N}.json");
            try
            {
                var interactor = new TankInteractor();
                StaticProject(interactor, 0.5, 800);
                interactor.SaveUpdatedProjectManagementData(new ProjectManagementBaseData { Name = "alt", FilePath = filePath });

                var opened = new TankInteractor();
                // LoadProject has to remember the opened path so that a later save without a path
                // can go back to it.
                opened.LoadProject(filePath, out _, null);
                // "Speichern" without base data carries no file path (MainViewTank.ProjectManagementView_OnSaveProjectClick)
                opened.SaveUpdatedProjectManagementData(new ProjectManagementBaseData { Name = "neu" });

                // A third interactor reads the file again, which proves that the second save
                // overwrote it.
                Assert.Equal("neu", new TankInteractor().LoadProject(filePath, out _, null).Project.Name);
            }
            finally
            {
                File.Delete(filePath);
            }
        }

        [Fact]
        public void Saving_into_a_missing_folder_is_not_passed_off_as_saved()
        {
            var interactor = new TankInteractor();
            StaticProject(interactor, 0.5, 800);
            // The random folder name guarantees that the folder does not exist. Since nothing gets
            // written, no cleanup is needed.
            var filePath = Path.Combine(Path.GetTempPath(), $"fehlt-{Guid.NewGuid():N}", "tank.json");

            // The exception has to reach the caller, so that a failed save is not shown as a
            // successful one.
            Assert.Throws<DirectoryNotFoundException>(() => interactor.SaveUpdatedProjectManagementData(new ProjectManagementBaseData { Name = "neu", FilePath = filePath }));
        }

        [Fact]
        public void Invalid_file_gives_no_project_and_calls_back()
        {
            var filePath = Path.Combine(Path.GetTempPath(), $"tank-{Guid.NewGuid():N}.json");
            // The JSON ends right after "Project":, so it cannot be parsed.
            File.WriteAllText(filePath, "{ \"DataVersion\": \"1.0\", \"Project\": ");
            try
            {
                bool gemeldet = false;
                // A file that cannot be read gives null instead of an exception, and the error
                // callback is invoked.
                Assert.Null(new TankInteractor().LoadProject(filePath, out _, () => gemeldet = true));
                Assert.True(gemeldet);
            }
            finally
            {
                File.Delete(filePath);
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Missing_diameter_gives_no_result_and_no_exception(bool statisch)
        {
            var log = new ErrorRecorder();
            // The program's logger is saved here so it can be put back afterwards.
            var programLog = PrismServiceManager.Instance.Resolve<ILoggingService>();
            PrismServiceManager.Instance.RegisterInstance<ILoggingService>(log);
            // The interactor is created while the recorder is registered. The original logger is
            // restored right after, so later code and later tests resolve the original again.
            var interactor = new TankInteractor();
            PrismServiceManager.Instance.RegisterInstance(programLog);
            ProjectViewModel viewModel;
            if (statisch)
            {
                // Passing null clears the diameter, which the static project otherwise sets to
                // 2000.
                viewModel = StaticProject(interactor, 0.5, 800, durchmesser: null);
            }
            else
            {
                viewModel = new ProjectViewModel(interactor.CreateNewProject(false, true, false));
                viewModel.DichteDerFlüssigkeit = 1.0;
                // The intermittent project never sets a diameter, so the cycle lacks it as well.
                AddCycle(viewModel, interactor, 2600);
            }
            viewModel.GewählteWanddicke = 8.0;

            // Without a diameter the calculation returns null instead of results.
            Assert.Null(interactor.Calculation(interactor.GetDmiProjectReference()));
            // The null result must come about without any error being logged.
            Assert.Empty(log.Errors);
        }

        /// <summary>
        /// This logger records only the format strings passed to ErrorFormat. Info and warning
        /// messages are dropped.
        /// </summary>
        private class ErrorRecorder : ILoggingService
        {
            public System.Collections.Generic.List<string> Errors { get; } = new();
            public void InfoFormat(Type source, string format, params object[] args) { }
            public void WarnFormat(Type source, string format, params object[] args) { }
            public void ErrorFormat(Type source, string format, params object[] args) => Errors.Add(format);
        }
    }
}
