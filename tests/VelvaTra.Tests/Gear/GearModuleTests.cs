/*
 * Starts the gear module once with its settings, logging, a fresh database and two own plastic
 * files, then drives the shared ProjectViewModel through its setters and checks the values it
 * derives. GearModuleFixture does the start and publishes the licence event in demo mode.
 * GearModuleTests starts a new project before each test and mostly enters a POM/PA66 pair through
 * EnterPlasticPair. The module's managers and the view model are single instances for the process,
 * so their material lists and selections persist from one test to the next. Tests cover demo
 * limits, speed and torque links, saving and loading projects, validation messages and the
 * material lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Prism.Events;
using Telvibex.Common.App.DataExchange;
using Telvibex.Common.App.Settings;
using Telvibex.Common.Logics;
using Telvibex.Common.Wpf.Applications.DataExchange;
using Telvibex.LoggingService;
using Telvibex.PrismEvents;
using Telvibex.PrismServices;
using Telvibex.Standard.VelvaTra;
using VelvaTra.Gear.Domain;
using VelvaTra.Gear.Ui;
using VelvaTra.Gear.Ui.Providers;
using VelvaTra.Gear.Ui.ViewModels;
using Xunit;
using Resources = VelvaTra.Language.Properties.Resources;

namespace VelvaTra.Tests.Gear
{
    /// <summary>
    /// Starts the gear module once, as the program does: settings, logging and the data service on a
    /// new database, an own plastic file in the settings' folder, the module's Init, and the licence
    /// event, which refuses (demo mode) and makes the module load its lists.
    /// </summary>
    public class GearModuleFixture
    {
        public const string OwnPa66Name = "Eigenes PA66";
        public const string OwnPomName = "Eigenes POM";

        public GearModuleFixture()
        {
            // A fresh GUID folder holds settings, database and own plastics, apart from the
            // Datenbank collection's folder.
            Folder = Path.Combine(Path.GetTempPath(), "VelvaTra.Tests.Gear", Guid.NewGuid().ToString("N"));
            OwnPlasticsFolder = Path.Combine(Folder, "EigeneKunststoffe");
            Directory.CreateDirectory(OwnPlasticsFolder);

            // Minimum defaults come first; Init then uses the test folder, and the own plastics
            // setting points at the folder the .ppdpf files are saved in below, from which the
            // module lists them.
            UserSettingsProvider.SetMinimumDefaultSettings();
            UserSettingsProvider.Init(Folder, "VelvaTra", true,
                new UserSetting { Key = "Folder.EigeneKunststoffe", Type = typeof(string), Value = OwnPlasticsFolder },
                new UserSetting { Key = "Logging.ResetResultsBefore", Type = typeof(bool), Value = "false" });
            // The logging service is registered in the shared container before the module starts.
            PrismServiceManager.Instance.RegisterInstance<ILoggingService>(new LoggingService());
            // The program's database start (Program.InitDataServiceLocalDatabase) on a new database
            // in the test folder, loaded from 017's data file.
            var dataService = VelvaTra.Tests.Data.DatenbankFixture.ErstelleDatenbank(Folder);
            // The data service goes into the same container, registered under its own type
            // DataServiceVelvaTra.
            PrismServiceManager.Instance.RegisterInstance(dataService);

            // Own plastics saved as .ppdpf files before the module starts (typical values of POM and
            // PA66 from data sheets).
            OwnPomFile = Path.Combine(OwnPlasticsFolder, "pom.ppdpf");
            // POM file: heat penetration 0.8, modulus 2850, Poisson 0.35; the PA66 file below uses
            // 0.65, 3000 and 0.39, and OwnPlasticFilesAreOfferedAsMaterials reads 0.65 and 3000
            // back.
            OwnPolymersFileManager.Instance.SaveWst(OwnPomFile, new OwnPolymer
            {
                FormmasseBezeichnung = OwnPomName,
                WstGruppe = LogicDefinitions.EKunststoffeWerkstoffGruppe.TeilkristallineTP_Und_TPE_ShoreDGrößer60,
                WaermeeindringZahl = 0.8,
                DeformationsCharakteristik = Deformationskennwerte.ETypeOfDeformationsTyp.Zähhart_AusgeprägteVerstreckbarkeit,
                WaermeformbestaendigkeitsTemp = 104,
                EModul = 2850,
                QuerkontraktionsZahl = 0.35,
                DaempfungsFaktor = 0.02,
                ReibungsKoeffizientTrockenPolymerStahl = 0.3,
                BruchOderStreckgrenzdehnungProzent = 9
            });
            OwnPa66File = Path.Combine(OwnPlasticsFolder, "pa66.ppdpf");
            OwnPolymersFileManager.Instance.SaveWst(OwnPa66File, new OwnPolymer
            {
                FormmasseBezeichnung = OwnPa66Name,
                WstGruppe = LogicDefinitions.EKunststoffeWerkstoffGruppe.TeilkristallineTP_Und_TPE_ShoreDGrößer60,
                WaermeeindringZahl = 0.65,
                DeformationsCharakteristik = Deformationskennwerte.ETypeOfDeformationsTyp.Zähhart_AusgeprägteVerstreckbarkeit,
                WaermeformbestaendigkeitsTemp = 75,
                EModul = 3000,
                QuerkontraktionsZahl = 0.39,
                DaempfungsFaktor = 0.04,
                ReibungsKoeffizientTrockenPolymerStahl = 0.35,
                BruchOderStreckgrenzdehnungProzent = 5
            });

            GearGuiManager.Instance.Init();
            // ViewModel holds the process-wide ProjectViewModel.Instance, the one object every
            // test works on.
            ViewModel = ProjectViewModel.Instance;
            PublishLicence();
        }

        public string Folder { get; }

        public string OwnPa66File { get; }

        public string OwnPomFile { get; }

        public string OwnPlasticsFolder { get; }

        public ProjectViewModel ViewModel { get; }

        public static void PublishLicence()
        {
            // FullVersion false leaves the module in demo mode;
            // SecondLicenceEventDoesNotListTheMaterialsTwice publishes the event a second time.
            PrismServiceManager.Instance.Resolve<IEventAggregator>().GetEvent<LicenseCheckedEvent>()
                .Publish(new LicenseCheckedPayload { FullVersion = false });
        }
    }

    /// <summary>
    /// Settings, the data directory and the module's managers are process-wide, so the gear tests
    /// run apart from the other collections.
    /// </summary>
    [CollectionDefinition("Gear", DisableParallelization = true)]
    public class GearCollection : ICollectionFixture<GearModuleFixture>
    {
    }

    [Collection("Gear")]
    public class GearModuleTests
    {
        private readonly GearModuleFixture _fixture;
        private readonly ProjectViewModel _vm;

        public GearModuleTests(GearModuleFixture fixture)
        {
            _fixture = fixture;
            _vm = fixture.ViewModel;
            // xUnit builds a new test class object for every test, so a new project is started on
            // the shared view model before each one.
            _vm.NewProjectExecute();
        }

        /// <summary>
        /// A plastic pair (POM pinion, PA66 wheel, own files or from the database) inside the demo
        /// limits: 50/70 teeth, module 1, 10 mm faces, 1400 1/min, 20 W, grease once, continuous
        /// running.
        /// </summary>
        private void EnterPlasticPair(bool fromDatabase = false)
        {
            // With 50 and 70 teeth the wheel turns at 1400·50/70 = 1000 1/min, and
            // DrehmomentIstBekannt false makes the 20 W power the given value from which both
            // torques follow.
            _vm.TypeOfGetriebeStufe = BetriebsdatenZahnrad.ETypeOfGetriebeStufe.Aussenrad_Stufe;
            _vm.NormalModule = 1.0;
            _vm.RitzelAnzahl = 1;
            _vm.TypeOfVerzahnung = GearProject.ETypeOfVerzahnung.GeradVerzahnung;
            _vm.ZahnbreiteKleinesRad = 10;
            _vm.ZahnbreiteGrossesRad = 10;
            _vm.ZaehnezahlRitzel = 50;
            _vm.ZaehnezahlRad = 70;
            _vm.TypeOfGetriebeAbschirmung = BetriebsdatenZahnrad.ETypeOfGetriebeAbschirmung.offenesGetriebe;
            _vm.TypeOfArbeitsweiseAntriebAbtrieb = GearProject.ETypeOfArbeitsweiseAntriebAbtrieb.Gleichmaessig;
            _vm.DrehmomentIstBekannt = false;
            _vm.DrehzahlRitzel = 1400;
            _vm.GetriebeNennLeistung = 20;
            _vm.TypeOfSchmierung = BetriebsdatenZahnrad.ETypeOfSchmierung.Einmalfettschmierung;
            _vm.UmgebungstemperaturGetriebe = 20;
            _vm.TypeOfGetriebeLaufzeit = BetriebsdatenZahnrad.ETypeOfGetriebeLaufzeit.durchgaengige_Getriebelaufzeit;
            _vm.GetriebeGesamtLaufzeit = 1000;
            // Database items are looked up by designation, own plastics by their file path.
            _vm.SelectedWerkstoffRitzel = fromDatabase ? GearGuiManager.Instance.GetItemByDesignation("POM") : GearGuiManager.Instance.GetItemByFilePath(_fixture.OwnPomFile);
            _vm.SelectedWerkstoffRad = fromDatabase ? GearGuiManager.Instance.GetItemByDesignation("PA66") : GearGuiManager.Instance.GetItemByFilePath(_fixture.OwnPa66File);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void PlasticPairWithinTheDemoLimitsGivesSafetiesAndTemperatures(bool fromDatabase)
        {
            EnterPlasticPair(fromDatabase);

            Assert.NotNull(_vm.SelectedWerkstoffRitzel);
            Assert.NotNull(_vm.SelectedWerkstoffRad);

            // The licence event refused the full version, so the demo flag is set while Info stays
            // empty.
            Assert.True(_vm.IsDemoVersion);
            Assert.Null(_vm.Info);
            Assert.True(_vm.SicherheitZahnfussfestigkeitRitzel > 0);
            Assert.True(_vm.SicherheitZahnfussfestigkeitRad > 0);
            Assert.True(_vm.SicherheitZahnflankenPressung > 0);
            // The tooth mass heats above the 20 °C ambient, and the flank is at least as warm as
            // the mass.
            Assert.True(_vm.ZahnmasseTemperatur > 20);
            Assert.True(_vm.ZahnflankenTemperatur >= _vm.ZahnmasseTemperatur);
            Assert.NotNull(_vm.RechnerischeZahnverformung);
            Assert.Equal(0.1, _vm.ZulässigeZahnverformung); // a tenth of the module
            // Pitch diameters are module times teeth: 1·50 = 50 and 1·70 = 70.
            Assert.Equal(50.0, _vm.TeilkreisDurchmesserKleinesRad.Value, 6);
            Assert.Equal(70.0, _vm.TeilkreisDurchmesserGrossesRad.Value, 6);
            // Pinion load cycles: 1000 h · 60 · 1400 1/min = 84,000,000.
            Assert.Equal(1000L * 60 * 1400, _vm.Project.LastwechselzahlRitzel);
        }

        [Fact]
        public void MetalPinionIsNotCheckedForRootStrengthAndTwoMetalsAreRefused()
        {
            EnterPlasticPair();
            // Either designation of the steel is accepted.
            var steel = GearGuiManager.Instance.GetItemByDesignation("Steel C45") ?? GearGuiManager.Instance.GetItemByDesignation("Stahl C45");

            // With one metal pinion, the pinion's root safety is skipped with a notice, while the
            // wheel and the flank still get values.
            _vm.SelectedWerkstoffRitzel = steel;

            Assert.Null(_vm.SicherheitZahnfussfestigkeitRitzel);
            Assert.Equal(Resources.wird_nicht_berechnet__Metall_Ritzel_, _vm.InfoSicherheitZahnfussfestigkeitRitzel);
            Assert.True(_vm.SicherheitZahnfussfestigkeitRad > 0);
            Assert.True(_vm.SicherheitZahnflankenPressung > 0);

            // With two metals the pair is refused through Info, and the flank pressure safety is
            // cleared.
            _vm.SelectedWerkstoffRad = steel;

            Assert.Equal(Resources.Sie_müssen_mindestens_ein_Rad_der_Zahnradpaarung_als_Kunststoff_Rad_auswählen_, _vm.Info);
            Assert.Null(_vm.SicherheitZahnflankenPressung);
        }

        [Fact]
        public void PinionSpeedGivesTheWheelSpeedAndBothTorques()
        {
            EnterPlasticPair();

            // 700·50/70 = 500 for the wheel; torque is power over angular speed, so the pinion
            // gets 20·60/(2π·700) ≈ 0.2728.
            _vm.DrehzahlRitzel = 700;

            Assert.Equal(500.0, _vm.DrehzahlRad.Value, 6);
            Assert.Equal(20 * 60 / (2 * Math.PI * 700), _vm.DrehmomentRitzel.Value, 9);
            Assert.Equal(20 * 60 / (2 * Math.PI * 500), _vm.DrehmomentRad.Value, 9);
        }

        [Fact]
        public void DemoVersionReplacesAPinionSpeedOutsideItsRange()
        {
            EnterPlasticPair();
            // An empty message is shown first, so a LastText left by an earlier test cannot
            // satisfy the check below.
            System.Windows.MessageBox.Show(null, null, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.None);

            // 3000 lies outside the demo range 500 to 1400, so the pinion speed is set back to
            // 1400 and the wheel follows at 1000.
            _vm.DrehzahlRitzel = 3000;

            Assert.Equal(1400.0, _vm.DrehzahlRitzel);
            Assert.Equal(1400.0 * 50 / 70, _vm.DrehzahlRad.Value, 6);
            Assert.Equal(string.Format(Resources.In_der_DEMO_Version_sind_nur_Drehzahlen_im_Bereich_von__0_____1__zulässig_, 500, 1400),
                System.Windows.MessageBox.LastText);
        }

        [Fact]
        public void SpeedChangeWithThePowerGivenRecomputesThePinionLoadCycles()
        {
            EnterPlasticPair();

            _vm.DrehzahlRitzel = 700;
            Assert.Equal(1000L * 60 * 700, _vm.Project.LastwechselzahlRitzel);

            // With the power given, a wheel speed of 700 makes the pinion 700·70/50 = 980, so its
            // load cycles become 1000·60·980 = 58,800,000.
            _vm.DrehzahlRad = 700;
            Assert.Equal(1000L * 60 * 980, _vm.Project.LastwechselzahlRitzel);
        }

        [Fact]
        public void WheelSpeedChangeWithTheTorqueGivenKeepsTheWheelTorque()
        {
            EnterPlasticPair();
            // With the torque as the given value, changing the wheel speed must keep the wheel
            // torque and scale the pinion torque by 50/70.
            _vm.DrehmomentIstBekannt = true;
            var drehmomentRad = _vm.DrehmomentRad.Value;

            _vm.DrehzahlRad = 700;

            Assert.Equal(drehmomentRad, _vm.DrehmomentRad.Value, 9);
            Assert.Equal(drehmomentRad * 50 / 70, _vm.DrehmomentRitzel.Value, 9);
        }

        [Fact]
        public void DemoVersionReplacesAPinionToothCountOutsideItsRangeWithANotice()
        {
            EnterPlasticPair();

            // 20 teeth lie outside the demo's 50 to 70, so the count goes back to 50 and the
            // notice names the range.
            _vm.ZaehnezahlRitzel = 20;

            Assert.Equal(50, _vm.ZaehnezahlRitzel);
            Assert.Contains("50...70", System.Windows.MessageBox.LastText);
        }

        [Fact]
        public void SavedProjectOpensWithTheSameInputsAndResults()
        {
            EnterPlasticPair();
            var file = Path.Combine(_fixture.Folder, "projekt.json");
            var ritzel = _vm.SelectedWerkstoffRitzel;
            var sicherheitRad = _vm.SicherheitZahnfussfestigkeitRad;
            var flankenTemperatur = _vm.ZahnflankenTemperatur;

            // The routed event of the project management view carries the project's data; called by
            // name, because its WPF parameter type is the test host's stand-in.
            typeof(ProjectViewModel).GetMethod("SaveProjectExecute").Invoke(_vm, new object[]
            {
                new System.Windows.RoutedEventArgs(null,
                    new ProjectManagementBaseData { Name = "Getriebe 1", Bearbeiter = "Test", FilePath = file, LetzteBearbeitung = DateTime.Now })
            });
            // The new project clears the results, so the values checked after loading can only
            // come from the file.
            _vm.NewProjectExecute();
            Assert.Null(_vm.SicherheitZahnfussfestigkeitRad);
            _vm.LoadProjectExecute(file);

            Assert.Equal("Getriebe 1", _vm.Project.Name);
            Assert.Equal(file, _vm.CurrentProjectFilePath);
            Assert.Equal(70, _vm.ZaehnezahlRad);
            Assert.Equal(1400.0, _vm.DrehzahlRitzel);
            Assert.Equal(1000.0, _vm.DrehzahlRad.Value, 6);
            // Loading resolves the pinion's material to the very item that was selected before
            // saving.
            Assert.Same(ritzel, _vm.SelectedWerkstoffRitzel);
            Assert.Equal(sicherheitRad, _vm.SicherheitZahnfussfestigkeitRad);
            Assert.Equal(flankenTemperatur, _vm.ZahnflankenTemperatur);
        }

        [Fact]
        public void ProjectNamingAnOwnPlasticInsteadOfItsFileOpensWithoutIt()
        {
            EnterPlasticPair();
            var file = Path.Combine(_fixture.Folder, "unbekannt.json");
            typeof(ProjectViewModel).GetMethod("SaveProjectExecute").Invoke(_vm, new object[]
            {
                new System.Windows.RoutedEventArgs(null, new ProjectManagementBaseData { Name = "Getriebe 2", FilePath = file })
            });
            // The saved JSON is edited by hand before it is loaded again.
            var json = JObject.Parse(File.ReadAllText(file));
            json["WerkstoffDateiRitzel"] = null;
            // An own plastic named by its designation instead of its file: no database entry has
            // this name.
            json["WerkstoffKleinesRad"] = GearModuleFixture.OwnPomName;
            File.WriteAllText(file, json.ToString());

            _vm.LoadProjectExecute(file);

            Assert.Equal("Getriebe 2", _vm.Project.Name);
            // The pinion's material stays empty, while the wheel's own plastic is still found by
            // its file.
            Assert.Null(_vm.SelectedWerkstoffRitzel);
            Assert.Same(GearGuiManager.Instance.GetItemByFilePath(_fixture.OwnPa66File), _vm.SelectedWerkstoffRad);
        }

        [Fact]
        public void ProjectSavedAsKeepsTheNameEditorAndDescriptionOfThePanel()
        {
            var file = Path.Combine(_fixture.Folder, "speichern-unter.json");
            // Saved without entering a pair; only the panel's name, editor and description are
            // checked after reloading.
            typeof(ProjectViewModel).GetMethod("SaveProjectAsExecute").Invoke(_vm, new object[]
            {
                new System.Windows.RoutedEventArgs(null,
                    new ProjectManagementBaseData { Name = "Neues Getriebe", Bearbeiter = "Test", Beschreibung = "Stufe 1", FilePath = file })
            });
            _vm.NewProjectExecute();
            _vm.LoadProjectExecute(file);

            Assert.Equal("Neues Getriebe", _vm.Project.Name);
            Assert.Equal("Test", _vm.Project.Bearbeiter);
            Assert.Equal("Stufe 1", _vm.Project.Beschreibung);
        }

        [Fact]
        public void PrintPreviewShowsThePanelsDataAndTheProject()
        {
            EnterPlasticPair();
            // as MainViewGear's print preview command: the project management panel's data
            var preview = new PrintPreviewViewModel(new ProjectManagementBaseData { Name = "Getriebe 3", Bearbeiter = "Test", Beschreibung = "Stufe 1" });

            // The preview takes the project name from the panel data and the rest from the shared
            // view model: grease lubrication and the pinion torque at 1400 1/min, 20·60/(2π·1400)
            // ≈ 0.1364.
            Assert.Equal("Getriebe 3", preview.ProjektName);
            Assert.Equal(Resources.Einmalfettschmierung, preview.TypeOfSchmierungAsText);
            Assert.Equal(20 * 60 / (2 * Math.PI * 1400), preview.ProjectViewModel.DrehmomentRitzel.Value, 9);
            // the layout's sizes: 21 cm at 96 pixels per inch of 2.54 cm
            Assert.Equal(21 / 2.54 * 96, (double)preview["21cm"], 9);
        }

        [Fact]
        public void OwnPlasticFilesAreOfferedAsMaterials()
        {
            // GetItemByFilePath finds the item built from the fixture's PA66 file.
            var item = GearGuiManager.Instance.GetItemByFilePath(_fixture.OwnPa66File);

            Assert.NotNull(item);
            Assert.True(item.IsOwnFormstoff);
            Assert.Equal(GearModuleFixture.OwnPa66Name, item.Bezeichnung);
            // TakeWhile counts only from the start of the list, so the two own plastics must come
            // before all database materials.
            Assert.Equal(2, GearGuiManager.Instance.WerkstoffItems.TakeWhile(m => m.IsOwnFormstoff).Count());
            Assert.Equal(2, OwnPolymersFileManager.Instance.Items.Count);

            // Selecting the item fills the file name shown for the wheel and an own-polymer view
            // model with the values the fixture saved, 0.65 and 3000.
            _vm.SelectedWerkstoffRad = item;

            Assert.Equal("pa66.ppdpf", _vm.FileInfoRad);
            Assert.Equal(0.65, _vm.OwnPolymerViewModelOfSelectedWerkstoffRad.WaermeeindringZahl);
            Assert.Equal(3000, _vm.OwnPolymerViewModelOfSelectedWerkstoffRad.E0Modul);
        }

        [Theory]
        [InlineData("ZahnbreiteKleinesRad", 0.4, true)]
        [InlineData("ZahnbreiteKleinesRad", 0.5, false)]
        [InlineData("NormalModule", 0.04, true)]
        public void InputBreakingARuleGivesItsValidationMessage(string property, double value, bool message)
        {
            EnterPlasticPair();
            // Set by name through reflection, as the theory passes the property as a string; the
            // indexer then gives that property's validation message, or null when the value is
            // allowed.
            typeof(ProjectViewModel).GetProperty(property).SetValue(_vm, value);

            var expected = property == "NormalModule"
                ? Resources.Der_Normalmodul_muss_einen_Wert_grgl_0_05_mm_haben
                : Resources.Die_Zahnbreite_muss_einen_Wert_grgl_0_5_mm_haben;
            // 0.4 is under the 0.5 minimum of the face width, 0.5 itself is allowed, and module
            // 0.04 is under 0.05.
            Assert.Equal(message ? expected : null, _vm[property]);
        }

        [Fact]
        public void IntermittentRunningWithoutItsDutyCycleIsReported()
        {
            EnterPlasticPair();

            // Intermittent running needs a relative duty cycle, which EnterPlasticPair does not
            // give, so the validation infos name it.
            _vm.TypeOfGetriebeLaufzeit = BetriebsdatenZahnrad.ETypeOfGetriebeLaufzeit.UnterbrocheneGetriebelaufzeit;

            Assert.Contains(Resources.relative_Einschaltdauer_angeben, _vm.ValidationInfos);
        }

        [Fact]
        public void AssignedPairingPassesOnItsOwnChangesOnly()
        {
            var project = new GearProject();
            var old = project.ZahnPaarung;
            project.ZahnPaarung = new Zahnpaarung();
            var changes = 0;
            // The handler is attached after the pairing was replaced, so only changes from then on
            // are counted.
            project.PropertyChanged += (s, e) => changes++;

            // A change on the replaced pairing must not reach the project, while the same change
            // on the new pairing raises exactly one notice.
            old.Rad.Zaehnezahl = 40;
            Assert.Equal(0, changes);
            project.ZahnPaarung.Rad.Zaehnezahl = 40;
            Assert.Equal(1, changes);
        }

        [Fact]
        public void DatabasePlasticNeedsItsDependencyEntriesAndKeepsThemWhenHandedBack()
        {
            // A plastic pinion with Id 7 and a metal wheel; without property-change entries the
            // data is not complete.
            var paarung = new Zahnpaarung { AnzahlRitzel = 1, WerkstoffRitzel = new Telvibex.Datamodel.Plastics.FormStoff { Id = 7 }, WerkstoffRad = new Telvibex.Datamodel.Metalle.Metall() };
            Assert.False(paarung.AllDataForCalculationComplete());

            paarung.UpdatePropertyChangesList(new List<Telvibex.Datamodel.Plastics.PropertyChanges> { new() }, true);
            // The list read out is handed straight back; it must keep its single entry, neither
            // emptied nor doubled, and the pair then counts as complete.
            paarung.UpdatePropertyChangesList(paarung.GetPropertyChangesList(true), true);

            Assert.Single(paarung.GetPropertyChangesList(true));
            Assert.True(paarung.AllDataForCalculationComplete());
        }

        [Fact]
        public void SecondLicenceEventDoesNotListTheMaterialsTwice()
        {
            var materials = GearGuiManager.Instance.WerkstoffItems.Count;
            var waermeleitzahlWerte = GearGuiManager.Instance.WerkstoffWerteFürWärmeleitzahlBerechnungen.Count;
            var normalModule = GearGuiManager.Instance.NormalModules.Count;

            GearModuleFixture.PublishLicence();

            Assert.Equal(materials, GearGuiManager.Instance.WerkstoffItems.Count);
            Assert.Equal(waermeleitzahlWerte, GearGuiManager.Instance.WerkstoffWerteFürWärmeleitzahlBerechnungen.Count);
            Assert.Equal(normalModule, GearGuiManager.Instance.NormalModules.Count);
            Assert.Contains(new KeyValuePair<string, double>(Resources.Vorzugsreihe_I, 1.0), GearGuiManager.Instance.NormalModules);
            Assert.Contains(GearGuiManager.Instance.NormalModules, m => m.Key == Resources.Vorzugsreihe_II);
            Assert.Equal(2, GearGuiManager.Instance.WerkstoffItems.Count(m => m.IsOwnFormstoff));
            Assert.Equal(2, OwnPolymersFileManager.Instance.Items.Count);
        }
    }
}
