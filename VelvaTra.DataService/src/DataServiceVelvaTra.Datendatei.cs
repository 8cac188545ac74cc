/*
 * Loads the data file shipped with the program (VelvaTraDaten.json) into a new database through
 * the data service's own Insert methods. Units, norms, properties and processes are built once and
 * shared by every row that names them, so each is stored once. The plastics go first, with their
 * single values; their tables (PropertyChanges) follow, each naming its plastic by the polymer's
 * short name, which InsertPropertyChanges resolves to the stored plastic; then the metals, the
 * system configuration and the reference rows for the heat penetration coefficient.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using Telvibex.Datamodel.Common;
using Telvibex.Datamodel.Metalle;
using Telvibex.Datamodel.Plastics;
using Telvibex.Standard.VelvaTra;

namespace VelvaTra.DataService
{
    public partial class DataServiceVelvaTra
    {
        public const string DatendateiName = "VelvaTraDaten.json";

        /// <summary>
        /// Has no try block, so a bad file, a duplicate short name or an unknown reference throws
        /// to the caller. The unit, norm and property lookups all run before the first insert, so
        /// errors there leave the database untouched.
        /// </summary>
        public void LoadDatendatei(string filePath)
        {
            // The converter lets enum fields such as TypeOfValue be written by name in the file.
            var datei = JsonSerializer.Deserialize<Datendatei>(File.ReadAllText(filePath), new JsonSerializerOptions { Converters = { new JsonStringEnumConverter() } });
            // A duplicate Kuerzel makes ToDictionary throw, as does a duplicate Kurzbezeichnung on
            // the next line.
            var einheiten = datei.Einheiten.ToDictionary(m => m.Kuerzel);
            var normen = datei.Normen.ToDictionary(m => m.Kurzbezeichnung);
            // A unit name missing from Einheiten throws here; a null Pruefnorm stays null, while
            // any other norm name must exist in Normen.
            var eigenschaften = datei.Stoffeigenschaften.ToDictionary(m => m.Key, m => new Stoffeigenschaft
            {
                Key = m.Key, Name = m.Name, NameEn = m.NameEn, TypeOfValue = m.TypeOfValue,
                Einheit = einheiten[m.Einheit], Pruefnorm = m.Pruefnorm == null ? null : normen[m.Pruefnorm]
            });
            // Distinct gives one object per process name, so every table of the same process
            // references the same instance.
            var verfahren = datei.Formstoffe.Select(m => m.Fertigungsverfahren).Distinct().ToDictionary(m => m, m => new Fertigungsverfahren { Bezeichnung = m });
            // Each value becomes a range with equal bounds; for example, "1200" gives WertVon and
            // WertBis both "1200". An unknown key throws.
            List<StoffEigenschaftsWert> Werte(Dictionary<string, string> werte) =>
                werte.Select(m => new StoffEigenschaftsWert { Eigenschaft = eigenschaften[m.Key], WertVon = m.Value, WertBis = m.Value }).ToList();

            InsertOrUpdateFormstoffe(datei.Formstoffe.Select(m => new FormStoff { Polymer = m.Polymer, StoffeigenschaftsWerte = Werte(m.Werte) }).ToList());
            // Each row holds X, Y from and an optional Y to. For example, ["20", "3.1"] gives 3.1
            // for both bounds, and ["20", "3.1", "3.4"] gives 3.1 to 3.4. A row with fewer than
            // two entries throws.
            InsertPropertyChanges(datei.Formstoffe.SelectMany(f => f.Tabellen.Select(t => new PropertyChanges
            {
                FormStoff = new FormStoff { Polymer = new Polymer { Kuerzel = f.Polymer.Kuerzel } },
                FertigungsVerfahren = verfahren[f.Fertigungsverfahren],
                Stoffeigenschaft = eigenschaften[t.Eigenschaft],
                TypeOfAbhaengigkeit = t.Abhaengigkeit,
                TypeOfXWert = t.TypeOfXWert,
                TypeOfYWert = t.TypeOfYWert,
                AbhaengigkeitsWerte = t.Werte.Select(w => new AbhaengigkeitsWerte { XWert = w[0], YWertVon = w[1], YWertBis = w.Length > 2 ? w[2] : w[1] }).ToList()
            })).ToList());
            // A failure while building the metal values happens after the plastics and their
            // tables are already stored.
            InsertMetalle(datei.Metalle.Select(m => new Metall { Bezeichnung = m.Bezeichnung, BezeichnungEn = m.BezeichnungEn, StoffeigenschaftsWerte = Werte(m.Werte) }).ToList());
            InsertSystemConfigurationen(datei.SystemConfigurations);
            InsertWerkstoffWerteFürWärmeleitzahl(datei.WerkstoffWerteFürWärmeleitzahl);
        }

        /// <summary>
        /// Opens its own context and saves all rows with one SaveChanges. An exception is logged
        /// with the method name and not rethrown, so the caller cannot tell success from failure.
        /// </summary>
        public void InsertWerkstoffWerteFürWärmeleitzahl(List<WerkstoffWerteFürWärmeleitzahl> werkstoffWerte)
        {
            try
            {
                // A null or empty _drowssap selects the parameterless context constructor; any
                // other value is passed to it.
                using (var context = string.IsNullOrEmpty(_drowssap) ? new VelvaTraCfDbContext() : new VelvaTraCfDbContext(_drowssap))
                {
                    context.WstWerteFürWärmeleitzahl.AddRange(werkstoffWerte);
                    context.SaveChanges();
                }
            }
            catch (Exception e)
            {
                _loggingService?.ErrorFormat(GetType(), "{0}: {1}", MethodBase.GetCurrentMethod().Name, e.Message);
            }
        }

        /// <summary>
        /// Property names must match the JSON keys exactly, because the options leave
        /// case-insensitive matching off. A missing list stays null, and LoadDatendatei then fails
        /// on it.
        /// </summary>
        private class Datendatei
        {
            public List<SystemConfiguration> SystemConfigurations { get; set; }
            public List<Norm> Normen { get; set; }
            public List<Einheit> Einheiten { get; set; }
            public List<EigenschaftEintrag> Stoffeigenschaften { get; set; }
            public List<FormstoffEintrag> Formstoffe { get; set; }
            public List<MetallEintrag> Metalle { get; set; }
            public List<WerkstoffWerteFürWärmeleitzahl> WerkstoffWerteFürWärmeleitzahl { get; set; }
        }

        private class EigenschaftEintrag
        {
            public string Key { get; set; }
            public string Name { get; set; }
            public string NameEn { get; set; }
            public ObjBase.ETypeOfValue TypeOfValue { get; set; }
            /// <summary>
            /// Einheit and Pruefnorm hold short names that LoadDatendatei resolves against the
            /// Einheiten and Normen lists.
            /// </summary>
            public string Einheit { get; set; }
            public string Pruefnorm { get; set; }
        }

        private class FormstoffEintrag
        {
            public Polymer Polymer { get; set; }
            public string Fertigungsverfahren { get; set; }
            /// <summary>
            /// Maps a Stoffeigenschaften key to the value text.
            /// </summary>
            public Dictionary<string, string> Werte { get; set; }
            public List<TabellenEintrag> Tabellen { get; set; }
        }

        private class TabellenEintrag
        {
            public string Eigenschaft { get; set; }
            public PropertyChanges.ETypeOfAbhaengigkeit Abhaengigkeit { get; set; }
            public ObjBase.ETypeOfValue TypeOfXWert { get; set; }
            public ObjBase.ETypeOfValue TypeOfYWert { get; set; }
            /// <summary>
            /// One string array per table row, read by position: X, Y from, optional Y to.
            /// </summary>
            public List<string[]> Werte { get; set; }
        }

        private class MetallEintrag
        {
            public string Bezeichnung { get; set; }
            public string BezeichnungEn { get; set; }
            public Dictionary<string, string> Werte { get; set; }
        }
    }
}
