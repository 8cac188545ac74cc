/*
 * Builds one database in a temporary folder through the program's own start sequence, then checks
 * what the data service reads back from it and writes into it. DatenbankFixture creates the
 * folder, points DataDirectory at it and runs ErstelleDatenbank. The Datenbank collection hands
 * that single fixture to every test of DataServiceTests and keeps them from running alongside
 * other collections. The tests share the database, so the PA12 changes written by the
 * InsertOrUpdateFormstoffe tests stay there for the tests that run after them. Dispose clears
 * DataDirectory and removes the folder at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telvibex.Common;
using Telvibex.Common.Logics;
using Telvibex.Datamodel.Common;
using Telvibex.Datamodel.Plastics;
using Telvibex.VelvaTra.Logic.Gear;
using VelvaTra.DataService;
using Xunit;

namespace VelvaTra.Tests.Data
{
    /// <summary>
    /// The program's start sequence (Program.InitDataServiceLocalDatabase) on a database in a
    /// temporary folder: DataDirectory set, no database file there, so it is created and the data
    /// file is loaded.
    /// </summary>
    public class DatenbankFixture : IDisposable
    {
        public DatenbankFixture()
        {
            // A new GUID in the folder name gives each fixture its own empty folder, so no
            // database file from an earlier run is found there and CreateDataBaseIfNotExist has to
            // create one.
            Ordner = Path.Combine(Path.GetTempPath(), "VelvaTraTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Ordner);
            DataService = ErstelleDatenbank(Ordner);
        }

        /// <summary>
        /// Sets DataDirectory to the folder, creates the database there and loads the data file, as
        /// the program does at its first start.
        /// </summary>
        public static DataServiceVelvaTra ErstelleDatenbank(string ordner)
        {
            var dataService = new DataServiceVelvaTra(null);
            // Init gets the same FnWrapper.GetL9opft5789 value that every context in this file is
            // built with.
            dataService.Init(FnWrapper.GetL9opft5789());
            // DataDirectory is set before the context and CreateDataBaseIfNotExist run; the first
            // test checks that VelvaTra.dat then lies in this folder.
            AppDomain.CurrentDomain.SetData("DataDirectory", ordner);
            // EF runs a context's initializer once per process and connection string; another
            // test's database under an earlier DataDirectory must not keep it from running here.
            using (var context = new VelvaTraCfDbContext(FnWrapper.GetL9opft5789()))
            {
                context.Database.Initialize(true);
            }
            // Creates the database in the folder;
            // ErneutesAnlegenSchreibtDenEintragCreatedNeuStattEinesDoppelten calls it a second
            // time on the existing database.
            dataService.CreateDataBaseIfNotExist();
            // The data file is taken from the test assembly's folder, and the plastics, metals and
            // tables the tests expect come from it.
            dataService.LoadDatendatei(Path.Combine(AppContext.BaseDirectory, DataServiceVelvaTra.DatendateiName));
            return dataService;
        }

        /// <summary>
        /// Folder of this fixture's database, which Dispose deletes with all its content.
        /// </summary>
        public string Ordner { get; }

        public DataServiceVelvaTra DataService { get; }

        public void Dispose()
        {
            // Clearing DataDirectory keeps a later fixture or test from working on the folder that
            // is deleted next.
            AppDomain.CurrentDomain.SetData("DataDirectory", null);
            // An IOException while deleting, for instance from a file still in use, is ignored and
            // leaves the folder in the temporary path.
            try { Directory.Delete(Ordner, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// DataDirectory is AppDomain data for the whole process, so these tests must not run in
    /// parallel with another collection that sets it.
    /// </summary>
    [CollectionDefinition("Datenbank", DisableParallelization = true)]
    public class DatenbankCollection : ICollectionFixture<DatenbankFixture>
    {
    }

    /// <summary>
    /// All tests of the class receive the same DatenbankFixture instance and so work on the same
    /// database.
    /// </summary>
    [Collection("Datenbank")]
    public class DataServiceTests
    {
        private readonly DataServiceVelvaTra _dataService;

        public DataServiceTests(DatenbankFixture fixture)
        {
            _dataService = fixture.DataService;
            Ordner = fixture.Ordner;
        }

        private string Ordner { get; }

        [Fact]
        public void DatenbankWirdAngelegtUndDieDatendateiGeladen()
        {
            Assert.True(File.Exists(Path.Combine(Ordner, "VelvaTra.dat")));
            var formstoffe = _dataService.ReadFormstoffe();
            // The four short names are sorted before comparing, so the order in which the service
            // returns the plastics does not matter.
            Assert.Equal(new[] { "PA12", "PA66", "PBT", "POM" }, formstoffe.Select(m => m.KurzzeichenKomplettProperty).OrderBy(m => m));
            // Every plastic must carry a WaermeEindringZahl; the heat conductivity test further
            // down compares against this value for POM.
            Assert.All(formstoffe, m => Assert.NotNull(m.GetStoffeigenschaftswertVon_De("WaermeEindringZahl")));
            Assert.Equal(4, _dataService.ReadMetalle().Count);
        }

        [Fact]
        public void ErneutesAnlegenSchreibtDenEintragCreatedNeuStattEinesDoppelten()
        {
            // Called on the database the fixture already created; the Created entry of section
            // Database must then exist exactly once, written anew rather than added a second time.
            _dataService.CreateDataBaseIfNotExist();

            Assert.Single(_dataService.ReadSystemConfigurations(), m => m.Section == "Database" && m.Key == "Created");
        }

        [Fact]
        public void EinKurzzeichenOhneKunststoffGibtNull()
        {
            // A short name with no plastic in the database gives null rather than an exception.
            Assert.Null(_dataService.ReadFormstoffByKuerzel("PEEK"));
        }

        [Fact]
        public void ReadPropertyChangesListOfFormstoffGibtDieTabellenDerZahnradberechnung()
        {
            var pom = _dataService.ReadFormstoffByKuerzel("POM");
            // The tables are read by the plastic's Id, and WerkstoffWerteProvider then works on
            // these tables together with the POM object.
            var tabellen = _dataService.ReadPropertyChangesListOfFormstoff(pom.Id);
            var provider = new WerkstoffWerteProvider(tabellen, pom, true);

            Assert.Equal(6, tabellen.Count);
            Assert.All(tabellen, m => Assert.Equal("Spritzgießen", m.FertigungsVerfahren.Bezeichnung));
            Assert.Equal("MPa", tabellen.Single(m => m.Stoffeigenschaft.Key == "E0-Modul").Stoffeigenschaft.Einheit.Kuerzel);
            // POM read from the database does not count as an own plastic.
            Assert.False(provider.IsOwnFormstoff());
            Assert.True(provider.GetTemperaturWerteOderOwnPolymerWerte(25, out var daempfung, out var querkontraktion, out var e0));
            // At 25 °C the tables give damping 0.020, Poisson ratio 0.35 and E0 modulus 2850 for
            // POM, compared as one tuple.
            Assert.Equal((0.020, 0.35, 2850.0), (daempfung, querkontraktion, e0));
            // 1,000,000 load cycles at 60 °C give a root stress of 42 from the tables; the flank
            // pressure below uses 10,000,000 cycles at 60 °C with dry running and gives 26.
            provider.GetTemperaturUndLastwechselAbhängigeZahnfussSpannung(1000000, 60, out var zahnfussSpannung);
            Assert.Equal(42, zahnfussSpannung);
            provider.GetZulässigeFlankenpressungOfDatabaseData(60, 10000000, BetriebsdatenZahnrad.ETypeOfSchmierung.Trockenlauf, out var flankenpressung);
            Assert.Equal(26, flankenpressung);
        }

        [Fact]
        public void ReadMetalleGibtMetalleMitDenEigenschaftenDerKunststoffe()
        {
            var stahl = _dataService.ReadMetalle().Single(m => m.Bezeichnung == "Stahl C45");

            // Metals have no property-change tables, so null is passed; ν 0.30 and the modulus
            // 210000 come from the metal's own property values.
            Assert.True(new WerkstoffWerteProvider(null, stahl, false).GetTemperaturWerteOderOwnPolymerWerte(20, out _, out var nu, out var eModul));
            Assert.Equal((0.30, 210000.0), (nu, eModul));
        }

        [Fact]
        public void EinMetallOhneWertDesEModulsGibtKeinenEModul()
        {
            var stahl = _dataService.ReadMetalle().Single(m => m.Bezeichnung == "Stahl C45");
            // Only the read object is changed; nothing is written back through the data service
            // here.
            stahl.StoffeigenschaftsWerte.Single(m => m.Eigenschaft.Key == "E-Modul (sonstige)").WertVon = null;

            // With the value emptied the call still returns true, and only the modulus comes out
            // null.
            Assert.True(new WerkstoffWerteProvider(null, stahl, false).GetTemperaturWerteOderOwnPolymerWerte(20, out _, out _, out var eModul));
            Assert.Null(eModul);
        }

        [Fact]
        public void ReadWerkstoffwerteFürWärmeleitfähigkeitenPasstZurWärmeeindringzahlDerKunststoffe()
        {
            // as the heat penetration window: a reference row's values give the plastic's own value
            var pom = _dataService.ReadWerkstoffwerteFürWärmeleitfähigkeiten().Single(m => m.Kuerzel == "POM");

            // Compared to two decimal places, so rounding in the reference row's values does not
            // break the match.
            Assert.Equal(_dataService.ReadFormstoffByKuerzel("POM").GetStoffeigenschaftswertVon_De("WaermeEindringZahl").Value,
                ThermischeKennwerte.CalcWaermeeindringZahl(pom.Dichte, pom.Waermeleitfaehigkeit, pom.SpezifischeWaermeKapazitaet).Value, 2);
        }

        [Fact]
        public void InsertOrUpdateFormstoffeErgänztEinenGeändertenKunststoffAnOrtUndStelle()
        {
            var vorher = _dataService.ReadFormstoffByKuerzel("PA12");
            var geändert = new FormStoff { Polymer = new Polymer { Kuerzel = "PA12" } };
            geändert.StoffeigenschaftsWerte.Add(new StoffEigenschaftsWert { Eigenschaft = new Stoffeigenschaft { Key = "Schmelztemperatur", Name = "Schmelztemperatur", TypeOfValue = ObjBase.ETypeOfValue.IntValue }, WertVon = "178", WertBis = "178" });
            geändert.StoffeigenschaftsWerte.Add(new StoffEigenschaftsWert { Eigenschaft = new Stoffeigenschaft { Key = "Reibwert", Name = "Reibwert", TypeOfValue = ObjBase.ETypeOfValue.DoubleValue }, WertVon = "0,99", WertBis = "0,99" });

            // The passed plastic has no Id; only the short name in Polymer says which stored
            // plastic is meant.
            _dataService.InsertOrUpdateFormstoffe(new List<FormStoff> { geändert });

            var nachher = _dataService.ReadFormstoffByKuerzel("PA12");
            // Expected: still four plastics and the same Id, the melting temperature reading 178,
            // while the stored friction value 0.32 stays and the 0.99 passed in is not taken.
            Assert.Equal(4, _dataService.ReadFormstoffe().Count);
            Assert.Equal(vorher.Id, nachher.Id);
            Assert.Equal(178, nachher.GetStoffeigenschaftswertVon_De("Schmelztemperatur"));
            Assert.Equal(0.32, nachher.GetStoffeigenschaftswertVon_De("Reibwert"));
        }

        [Fact]
        public void InsertOrUpdateFormstoffeNimmtEineGespeicherteEigenschaftStattEinerDoppelten()
        {
            // the metals' modulus is stored, but not yet with PA12
            var geändert = new FormStoff { Polymer = new Polymer { Kuerzel = "PA12" } };
            // A new Stoffeigenschaft object whose key is already stored for the metals, so the
            // service must match it by key.
            geändert.StoffeigenschaftsWerte.Add(new StoffEigenschaftsWert { Eigenschaft = new Stoffeigenschaft { Key = "E-Modul (sonstige)", Name = "E-Modul", TypeOfValue = ObjBase.ETypeOfValue.IntValue }, WertVon = "1400", WertBis = "1400" });

            _dataService.InsertOrUpdateFormstoffe(new List<FormStoff> { geändert });

            Assert.Equal(1400, _dataService.ReadFormstoffByKuerzel("PA12").GetStoffeigenschaftswertVon_De("E-Modul (sonstige)"));
            // A fresh context reads the table directly, apart from the data service's own reads.
            using (var context = new VelvaTraCfDbContext(FnWrapper.GetL9opft5789()))
            {
                // Exactly one property with this key after the update shows none was inserted a
                // second time.
                Assert.Single(context.StoffEigenschaften, m => m.Key == "E-Modul (sonstige)");
            }
        }
    }
}
