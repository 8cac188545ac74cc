using System.Collections.Generic;
using Telvibex.Common.Logics;
using Telvibex.Datamodel.Common;
using Telvibex.Datamodel.Metalle;
using Telvibex.Datamodel.Plastics;
using Telvibex.Standard.VelvaTra;
using Telvibex.VelvaTra.Logic.Gear;
using VelvaTra.Gear.Domain;
using Xunit;
using static Telvibex.Common.Logics.BetriebsdatenZahnrad;
using static Telvibex.Datamodel.Common.ObjBase;

namespace VelvaTra.Tests.Domain
{
    public class GearCalculationTests
    {
        private static StoffEigenschaftsWert Wert(string key, string wert) =>
            new StoffEigenschaftsWert { Eigenschaft = new Stoffeigenschaft { Key = key, TypeOfValue = ETypeOfValue.DoubleValue }, WertVon = wert, WertBis = wert };

        // An own plastic (Id 0, no dependency tables) as the gear module builds it from a polymer file: POM.
        private static FormStoff Pom()
        {
            var formStoff = new FormStoff { State = EnumState.CREATED, Polymer = new Polymer { Kuerzel = "POM" } };
            formStoff.StoffeigenschaftsWerte.AddRange(new[]
            {
                Wert("Reibwert", "0,35"), Wert("Daempfungsfaktor", "0,02"), Wert("QuerKontraktionsZahl", "0,38"),
                Wert("BruchDehnung", "30"), Wert("WaermeFormbestTemperatur", "110"), Wert("WaermeEindringZahl", "0,8"),
                Wert("E0-Modul", "2800"), Wert("zul. Alterungs-Temperatur", "100"), Wert("zul. Warmlagerungszeit", "20000")
            });
            formStoff.AnwendungsEigenschaftsWerte.Add(new AnwendungsEigenschaftsWert { Eigenschaft = "Deformations-Charakteristik", WertVon = "Zähhart_BegrenzteVerformbarkeit" });
            formStoff.AnwendungsEigenschaftsWerte.Add(new AnwendungsEigenschaftsWert { Eigenschaft = "Werkstoff-Zuordnung", WertVon = "TeilkristallineTP_Und_TPE_ShoreDGrößer60" });
            formStoff.AnwendungsEigenschaftsWerte.Add(new AnwendungsEigenschaftsWert { Eigenschaft = "Polymer mit reibkraftmindernden Zusätzen", WertVon = "False" });
            return formStoff;
        }

        private static PropertyChanges Tabelle(FormStoff formStoff, PropertyChanges.ETypeOfAbhaengigkeit typ, string key, params (string x, string y)[] punkte)
        {
            var tabelle = new PropertyChanges { Id = (long)typ + 1, TypeOfAbhaengigkeit = typ, FormStoff = formStoff, Stoffeigenschaft = new Stoffeigenschaft { Key = key } };
            long id = tabelle.Id * 100;
            foreach (var (x, y) in punkte)
                tabelle.AbhaengigkeitsWerte.Add(new AbhaengigkeitsWerte { Id = id++, XWert = x, YWertVon = y, YWertBis = y });
            return tabelle;
        }

        // A plastic from the material database (Id set) whose values come from its dependency tables.
        private static FormStoff PomAusDatenbank(out List<PropertyChanges> tabellen)
        {
            var formStoff = new FormStoff { Id = 12, Polymer = new Polymer { Id = 3, Kuerzel = "POM" } };
            formStoff.StoffeigenschaftsWerte.AddRange(new[]
            {
                Wert("Reibwert", "0,35"), Wert("BruchDehnung", "30"), Wert("WaermeFormbestTemperatur", "110"), Wert("WaermeEindringZahl", "0,8")
            });
            formStoff.AnwendungsEigenschaftsWerte.Add(new AnwendungsEigenschaftsWert { Eigenschaft = "Deformations-Charakteristik", WertVon = "Zähhart_BegrenzteVerformbarkeit" });
            var t = PropertyChanges.ETypeOfAbhaengigkeit.Temperatur;
            tabellen = new List<PropertyChanges>
            {
                Tabelle(formStoff, t, "E0-Modul", ("20", "2800"), ("60", "1900"), ("100", "1200")),
                Tabelle(formStoff, t, "Daempfungsfaktor", ("20", "0,02"), ("60", "0,03"), ("100", "0,05")),
                Tabelle(formStoff, t, "QuerKontraktionsZahl", ("20", "0,38"), ("60", "0,4"), ("100", "0,42")),
                Tabelle(formStoff, PropertyChanges.ETypeOfAbhaengigkeit.Ermüdungsfestigkeit, "zul. Zahnfußspannung",
                    ("20;1000000", "45"), ("20;100000000", "32"), ("60;1000000", "35"), ("60;100000000", "25")),
                Tabelle(formStoff, PropertyChanges.ETypeOfAbhaengigkeit.FlankenPressung, "zul. Flankenpressung",
                    ("20;100000000;Fett", "60"), ("20;100000000;Oel", "70"), ("20;100000000;TrockenLauf", "30"),
                    ("60;100000000;Fett", "45"), ("60;100000000;Oel", "55"), ("60;100000000;TrockenLauf", "20")),
                Tabelle(formStoff, PropertyChanges.ETypeOfAbhaengigkeit.Zahnmassetemp, "Zahnmassetemperatur", ("100;20000", "1"))
            };
            return formStoff;
        }

        private static Metall Stahl()
        {
            var metall = new Metall { Id = 7, Bezeichnung = "C45", BezeichnungEn = "C45" };
            metall.StoffeigenschaftsWerte.AddRange(new[]
            {
                Wert("E-Modul (sonstige)", "210000"), Wert("Daempfungsfaktor", "0"), Wert("QuerKontraktionsZahl", "0,3"), Wert("WaermeEindringZahl", "13,4")
            });
            return metall;
        }

        private static GearProject Projekt(ObjBase werkstoffRitzel, ObjBase werkstoffRad, List<PropertyChanges> tabellenRitzel = null)
        {
            var project = new GearProject
            {
                NormalModul = 1, TypeOfVerzahnung = GearProject.ETypeOfVerzahnung.GeradVerzahnung,
                TypeOfGetriebeStufe = ETypeOfGetriebeStufe.Aussenrad_Stufe, TypeOfSchmierung = ETypeOfSchmierung.Einmalfettschmierung,
                TypeOfGetriebeAbschirmung = ETypeOfGetriebeAbschirmung.geschlossenesGetriebe, TypeOfGetriebeLaufzeit = ETypeOfGetriebeLaufzeit.durchgaengige_Getriebelaufzeit,
                GetriebeGesamtLaufzeit = 1000, GetriebeNennLeistung = 20, DrehzahlRitzel = 1000, RitzelAnzahl = 1,
                UmgebungstemperaturGetriebe = 23, OberflaecheGetriebegehaeuse = 0.05
            };
            project.ZahnPaarung.AnzahlRitzel = 1;
            project.ZahnPaarung.Ritzel.Zaehnezahl = 20;
            project.ZahnPaarung.Ritzel.Zahnbreite = 10;
            project.ZahnPaarung.Rad.Zaehnezahl = 40;
            project.ZahnPaarung.Rad.Zahnbreite = 10;
            project.ZahnPaarung.WerkstoffRitzel = werkstoffRitzel;
            project.ZahnPaarung.WerkstoffRad = werkstoffRad;
            project.ZahnPaarung.UpdatePropertyChangesList(tabellenRitzel, true);
            var logic = new LogicZahnradberechnung();
            project.AnwendungsFaktor = logic.GetAnwendungsFaktor(GearProject.ETypeOfArbeitsweiseAntriebAbtrieb.Gleichmaessig);
            project.DrehzahlRad = logic.CalcDrehzahl(project.DrehzahlRitzel, project.ZahnPaarung.Ritzel, project.ZahnPaarung.Rad);
            project.LastwechselzahlRitzel = CalcLastwechselzahl(project.GetriebeGesamtLaufzeit, project.DrehzahlRitzel);
            return project;
        }

        // The steps in the order the gear module's project view model runs them.
        [Theory]
        [InlineData("Kunststoff/Kunststoff")]
        [InlineData("Kunststoff/Stahl")]
        [InlineData("Datenbank-Kunststoff/Stahl")]
        public void Zahnradpaarung_von_den_Eingaben_bis_zur_Zahnverformung(string paarung)
        {
            List<PropertyChanges> tabellenRitzel = null;
            ObjBase werkstoffRitzel = paarung.StartsWith("Datenbank") ? PomAusDatenbank(out tabellenRitzel) : Pom();
            ObjBase werkstoffRad = paarung.EndsWith("Stahl") ? Stahl() : Pom();
            var project = Projekt(werkstoffRitzel, werkstoffRad, tabellenRitzel);
            var logic = new LogicZahnradberechnung();
            var interim = new InterimResults();
            var ritzel = new WerkstoffWerteProvider(project.ZahnPaarung.GetPropertyChangesList(true), werkstoffRitzel, true);
            var rad = new WerkstoffWerteProvider(project.ZahnPaarung.GetPropertyChangesList(false), werkstoffRad, false);

            Assert.True(logic.GeometrieUndBetriebsdaten(project, interim));
            Assert.True(logic.GetBestimmendeLastwechselZahlen(project, ref interim, out long? lwRitzel, out long? lwRad));
            Assert.True(logic.ZahnfussSpannung(project, interim.TeilkreisGeschwindigkeit, ref ritzel, ref rad, out double? ueb));
            interim.UeberdeckungsFaktorZahnfussSpannung = ueb;
            Assert.True(logic.LeistungsverlusteWaermequellen(project, ritzel, rad, interim, out _, out _, out _));
            Assert.True(logic.WaermeUebergangsZahlen(project, interim.TeilkreisGeschwindigkeit, ritzel, rad));
            Assert.True(logic.WaermeUebergangsdaten(project, ritzel, rad));
            Assert.True(logic.ZahnmasseTemperaturBerechnung(project, ritzel, rad, interim, out double? zahnmasseTemperatur));
            Assert.True(logic.Faktoren(project, ritzel, rad, zahnmasseTemperatur));
            Assert.True(logic.RechnerischeEModule(ritzel, rad, zahnmasseTemperatur, out string message), message);
            Assert.True(logic.ZahnflankenTemperaturBerechnung(project, ritzel, rad, interim, ref zahnmasseTemperatur, out double? zahnflankenTemperatur, out message), message);
            Assert.True(logic.ZahnflankenPressungBerechnung(project, ritzel, rad, interim, out double? zahnflankenPressung));
            Assert.True(logic.BeiwerteUndTemperaturFaktor(project, zahnmasseTemperatur, ref ritzel, zahnflankenTemperatur, lwRitzel, project.TypeOfSchmierung, project.UmgebungstemperaturGetriebe));
            Assert.True(logic.BeiwerteUndTemperaturFaktor(project, zahnmasseTemperatur, ref rad, zahnflankenTemperatur, lwRad, project.TypeOfSchmierung, project.UmgebungstemperaturGetriebe));
            Assert.True(logic.GetOrCalcZulässigeZahnfussFestigkeit(project, zahnmasseTemperatur, ref ritzel, lwRitzel));
            Assert.True(logic.GetOrCalcZulässigeZahnfussFestigkeit(project, zahnmasseTemperatur, ref rad, lwRad));
            Assert.True(logic.ZulässigeFlankenpressungBerechnungen(ritzel, rad, interim, zahnmasseTemperatur, zahnflankenTemperatur, project.LastwechselzahlRitzel, project.TypeOfSchmierung, project.ZahnPaarung));

            // Root safety of each plastic gear; a steel gear has none.
            var sicherheitRitzel = logic.SicherheitZahnfussFestigkeit(ritzel, ritzel.ZahnfussSpannung);
            var sicherheitRad = logic.SicherheitZahnfussFestigkeit(rad, rad.ZahnfussSpannung);
            Assert.True(sicherheitRitzel > 0);
            Assert.Equal(ritzel.ZulässigeZahnfussFestigkeit / ritzel.ZahnfussSpannung, sicherheitRitzel);
            if (tabellenRitzel != null)
            {
                // Read from the tables at the nearest temperature (20 °C) and load cycle count (1e8), with grease.
                Assert.Equal(32, ritzel.ZulässigeZahnfussFestigkeit);
                Assert.Equal(60, ritzel.ZulaessigeFlankenPressung);
            }
            if (werkstoffRad is Metall) Assert.Null(sicherheitRad); else Assert.True(sicherheitRad > 0);

            var sicherheitFlanke = logic.CalcSicherheitZahnflankenPressung(interim.ZahnflankenPressung, rad.ZulaessigeFlankenPressung, ritzel.ZulaessigeFlankenPressung);
            Assert.True(sicherheitFlanke > 0);
            Assert.True(zahnmasseTemperatur > project.UmgebungstemperaturGetriebe);
            Assert.True(zahnflankenTemperatur > zahnmasseTemperatur);

            logic.CalcZahnverformung(project.ZahnPaarung, project.AnwendungsFaktor, project.GetriebeNennLeistung, project.RitzelAnzahl, interim.MindestZahnbreite,
                interim.TeilkreisGeschwindigkeit, interim.StirnEingriffsWinkel, ritzel.RechnerischerEModul, rad.RechnerischerEModul, project.NormalModul,
                out double? zulässigeZahnverformung, out double? rechnerischeZahnverformung);
            Assert.Equal(0.1, zulässigeZahnverformung);
            Assert.True(rechnerischeZahnverformung > 0);
        }

        [Fact]
        public void Zwei_Metallraeder_werden_nicht_berechnet()
        {
            var project = Projekt(Stahl(), Stahl());
            var logic = new LogicZahnradberechnung();
            var interim = new InterimResults();

            Assert.True(project.ZahnPaarung.BeidesMetalle);
            Assert.True(logic.GeometrieUndBetriebsdaten(project, interim));
            Assert.False(logic.GetBestimmendeLastwechselZahlen(project, ref interim, out _, out _));
        }
    }
}
