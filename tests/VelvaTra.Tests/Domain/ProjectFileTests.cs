using System;
using JsonNet.ContractResolvers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Telvibex.VelvaTra.Project;
using VelvaTra.Gear.Domain;
using VelvaTra.Snap.Domain;
using VelvaTra.Snap.Domain.FederElement;
using VelvaTra.Snap.Domain.FederElement.ZylinderGeschlossen;
using VelvaTra.Snap.Domain.Querschnitte;
using VelvaTra.Snap.Domain.Rastelemente;
using Xunit;
using static Telvibex.Common.Logics.BetriebsdatenZahnrad;
using static VelvaTra.Snap.Domain.Definitions;

namespace VelvaTra.Tests.Domain
{
    public class ProjectFileTests
    {
        // The settings the snap and tank modules' store providers write project files with.
        private static JsonSerializerSettings Settings(TypeNameHandling typeNameHandling) => new JsonSerializerSettings
        {
            Formatting = Formatting.Indented,
            TypeNameHandling = typeNameHandling,
            ObjectCreationHandling = ObjectCreationHandling.Reuse,
            PreserveReferencesHandling = PreserveReferencesHandling.Objects,
            ContractResolver = new PrivateSetterContractResolver()
        };

        private static SnapProject Snapprojekt()
        {
            var feder = new BfQuerschnittGleichbleibend
            {
                Querschnitt = new QRechteck { A = 4, H = 2 },
                RastElement = new TrapezRaste { FügeWinkel = 30, LöseWinkel = 45 },
                RastWippLänge = 20, SchnappHöhe = 2, ReibungsKoeffizient = 0.3, SekantenEModul = 2000
            };
            return new SnapProject { Name = "Deckel", TypeOfFederElement = ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsmaße, FederElement = feder };
        }

        [Fact]
        public void DataContainerGear_Json_hin_und_zurueck()
        {
            var container = new DataContainerGear
            {
                DataVersion = "1.0", SaveDateTime = new DateTime(2024, 5, 1, 12, 0, 0), ProjektName = "Stirnrad",
                TypeOfGetriebestufe = ETypeOfGetriebeStufe.Aussenrad_Stufe, NormalModul = 1.25, KleinesRadZaehneZahl = 20, GrossesRadZaehneZahl = 40,
                TypeOfVerzahnung = GearProject.ETypeOfVerzahnung.GeradVerzahnung, TypeOfSchmierung = ETypeOfSchmierung.Einmalfettschmierung,
                WerkstoffKleinesRad = "POM", WerkstoffGrossesRad = "C45", DrehMomentIstBekannt = true
            };

            var json = JsonConvert.SerializeObject(container, Formatting.Indented);
            var gelesen = JsonConvert.DeserializeObject<DataContainerGear>(json);

            Assert.Equal(json, JsonConvert.SerializeObject(gelesen, Formatting.Indented));
            Assert.Equal("1.0", Telvibex.DataContainer.DataContainer.GetDataVersion(json));
        }

        // A 1.0 file kept the combination and the two material names on the spring element (the
        // same plastic on both sides: SnapInteractorTests.Version10File_OpensThroughTheMigration).
        [Theory]
        [InlineData(ETypeOfWerkstoffKombination.KunststoffMetall, "POM", "C45")]
        [InlineData(ETypeOfWerkstoffKombination.UnterschiedlicheKunststoffe, "POM", "PA6")]
        [InlineData(ETypeOfWerkstoffKombination.KunststoffMetall, "POM", "", "[Metall]")]
        [InlineData(ETypeOfWerkstoffKombination.UnterschiedlicheKunststoffe, "POM", "", "[Kunststoff]")]
        public void SnapProjectMigration_1_0_nach_1_1(ETypeOfWerkstoffKombination kombination, string werkstoff1, string werkstoff2, string platzhalter = null)
        {
            var settings = Settings(TypeNameHandling.Auto);
            var alt = JObject.Parse(JsonConvert.SerializeObject(new DataContainerSnap { DataVersion = "1.0", Project = Snapprojekt() }, settings));
            var federElement = (JObject)alt["Project"]["FederElement"];
            federElement.Remove("WerkstoffKombination");
            federElement["TypeOfWerkstoffKombination"] = (int)kombination;
            federElement["FormmasseBezeichnung1"] = werkstoff1;
            federElement["FormmasseBezeichnung2"] = werkstoff2;

            var container = SnapProjectMigration.Migrate("1.0", DATACONTAINER_VERSION, alt.ToString(), settings);

            var wk = container.Project.FederElement.WerkstoffKombination;
            Assert.Equal(kombination, wk.GetTypeOfWerkstoffKombination());
            Assert.Equal(werkstoff1, wk.Werkstoff1AsKunststoff.Werkstoffbezeichnung);
            Assert.Equal(platzhalter ?? werkstoff2, wk.Werkstoff2.Werkstoffbezeichnung);
            Assert.Equal(20, ((BfQuerschnittGleichbleibend)container.Project.FederElement).RastWippLänge);
            Assert.Null(SnapProjectMigration.Migrate("0.9", DATACONTAINER_VERSION, alt.ToString(), settings));
        }
    }
}
