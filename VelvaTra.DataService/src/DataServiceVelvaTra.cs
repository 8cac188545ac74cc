/*
 * Reads and writes the part-design database through short-lived contexts: every public method
 * opens its own VelvaTraCfDbContext, and the stored _drowssap string decides which
 * constructor is used. Batch inserts add every item to one context, resolve shared lookup rows
 * (units, material properties, polymers, moulding materials) against the database through the
 * private Get helpers, and then call SaveChanges once, so one batch is written together. Insert
 * methods log failures and do not rethrow them. Read methods return fully loaded lists for use
 * after the context is gone. Init should run before database calls when a non-default context is
 * wanted.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Telvibex.Common;
using Telvibex.Datamodel.Common;
using Telvibex.Datamodel.Metalle;
using Telvibex.Datamodel.Plastics;
using Telvibex.LoggingService;
using Telvibex.PrismServices;
using Telvibex.Standard.VelvaTra;
using System.IO;

namespace VelvaTra.DataService
{
    public partial class DataServiceVelvaTra : DataServiceBase
    {
        public DataServiceVelvaTra()
        {

        }

        /// <summary>
        /// A call with no arguments binds to the parameterless constructor instead of this one, so
        /// there the logger stays null and every _loggingService?. call skips logging.
        /// </summary>
        public DataServiceVelvaTra(string drowssap = null)
        {
            _drowssap = drowssap;
            _loggingService = PrismServiceManager.Instance.Resolve<ILoggingService>();
        }

        public override string ConnectionString
        {
            get
            {
                // Opens a context only to read its connection string; with an empty or null
                // _drowssap the parameterless context constructor is used.
                using (var context = string.IsNullOrEmpty(_drowssap) ? new VelvaTraCfDbContext() : new VelvaTraCfDbContext(_drowssap))
                {
                    return context.Database.Connection.ConnectionString;
                }
            }
        }

        public static void Seed(VelvaTraCfDbContext context)
        {
            // The timestamp is the local time in invariant-culture text, so the stored value does
            // not depend on the user's regional settings.
            context.SystemConfigurations.AddOrUpdate(m => new { m.Key, m.Section },
                new SystemConfiguration() { Key = "Created", Section = "Database", Value = DateTime.Now.ToString(CultureInfo.InvariantCulture) }
            );

            context.SaveChanges();
        }

        public void CreateDataBaseIfNotExist()
        {
            // The initializer only registers the strategy; the database file is created when Seed
            // first uses the context below.
            Database.SetInitializer(new CreateDatabaseIfNotExists<VelvaTraCfDbContext>());
            // Create the DB file.
            using (var context = string.IsNullOrEmpty(_drowssap) ? new VelvaTraCfDbContext() : new VelvaTraCfDbContext(_drowssap))
            {
                // Seed runs on every call, so the "Created" entry is written again even when the
                // database already exists.
                Seed(context);
            }
        }

        public void DropDataBase(string filePath)
        {
            // File.Delete does not throw when the file is missing. It does throw when the path is
            // invalid or the file is still in use.
            File.Delete(filePath);
        }

        public override void Init(string drowssap)
        {
            // Replaces the value that decides the context constructor for all later calls,
            // including ConnectionString.
            _drowssap = drowssap;
        }

        public void InsertMetalle(List<Metall> metalle)
        {
            try
            {
                using (var context = string.IsNullOrEmpty(_drowssap) ? new VelvaTraCfDbContext() : new VelvaTraCfDbContext(_drowssap))
                {
                    // Every metal is added to the same context, so lookup rows shared by several
                    // metals resolve to the same tracked instances.
                    foreach (var m in metalle)
                    {
                        InsertOneMetall(context, m);
                    }

                    VelvaTraCfDbContext.DisplayTrackedEntities(context.ChangeTracker);
                    // The single SaveChanges writes the whole batch. If it throws, nothing from
                    // this call is saved, and the catch below only logs the message.
                    context.SaveChanges();
                }
            }
            catch (Exception e)
            {
                _loggingService?.ErrorFormat(GetType(), "{0}: {1}", MethodBase.GetCurrentMethod().Name, e.Message);
            }
        }
        public void InsertOrUpdateFormstoffe(List<FormStoff> formstoffe)
        {
            try
            {
                using (var context = string.IsNullOrEmpty(_drowssap) ? new VelvaTraCfDbContext() : new VelvaTraCfDbContext(_drowssap))
                {
                    foreach (var m in formstoffe)
                    {
                        InsertOrUpdateOneFormstoff(context, m);
                    }

                    VelvaTraCfDbContext.DisplayTrackedEntities(context.ChangeTracker);
                    context.SaveChanges();
                }
            }
            catch (Exception e)
            {
                _loggingService?.ErrorFormat(GetType(), "{0}: {1}", MethodBase.GetCurrentMethod().Name, e.Message);
            }
        }

        public void InsertPropertyChanges(List<PropertyChanges> propertyChanges)
        {
            try
            {
                using (var context = string.IsNullOrEmpty(_drowssap) ? new VelvaTraCfDbContext() : new VelvaTraCfDbContext(_drowssap))
                {
                    foreach (var m in propertyChanges)
                    {
                        InsertOnePropertyChanges(context, m);
                    }

                    VelvaTraCfDbContext.DisplayTrackedEntities(context.ChangeTracker);
                    context.SaveChanges();
                }
            }
            catch (Exception e)
            {
                _loggingService?.ErrorFormat(GetType(), "{0}: {1}", MethodBase.GetCurrentMethod().Name, e.Message);
            }
        }
        public void InsertSystemConfigurationen(List<SystemConfiguration> systemConfigurations)
        {
            try
            {
                using (var context = string.IsNullOrEmpty(_drowssap) ? new VelvaTraCfDbContext() : new VelvaTraCfDbContext(_drowssap))
                {
                    // Unlike the other inserts, the settings are added as given, with no lookup
                    // against existing rows.
                    context.SystemConfigurations.AddRange(systemConfigurations);

                    VelvaTraCfDbContext.DisplayTrackedEntities(context.ChangeTracker);
                    context.SaveChanges();
                }
            }
            catch (Exception e)
            {
                _loggingService?.ErrorFormat(GetType(), "{0}: {1}", MethodBase.GetCurrentMethod().Name, e.Message);
            }
        }

        public FormStoff ReadFormstoffByKuerzel(string polymerKuerzel)
        {
            using (var database = string.IsNullOrEmpty(_drowssap) ? new VelvaTraCfDbContext() : new VelvaTraCfDbContext(_drowssap))
            {
                // SingleOrDefault returns null when no polymer short name matches and throws when
                // more than one does. The exception is not caught here.
                return database.Formstoffe
                        .Include(m => m.Polymer)
                        .Include(m => m.StoffeigenschaftsWerte)
                        .Include(m => m.StoffeigenschaftsWerte.Select(x => x.Eigenschaft))
                        .SingleOrDefault(m => m.Polymer.Kuerzel == polymerKuerzel);
            }
        }

        public List<FormStoff> ReadFormstoffe()
        {
            using (var context = string.IsNullOrEmpty(_drowssap) ? new VelvaTraCfDbContext() : new VelvaTraCfDbContext(_drowssap))
            {
                // The related data is loaded eagerly so the returned objects already hold polymer,
                // property values and their properties after the context is disposed.
                return context.Formstoffe
                    .Include(m => m.Polymer)
                    .Include(m => m.StoffeigenschaftsWerte)
                    .Include(m => m.StoffeigenschaftsWerte.Select(x => x.Eigenschaft))
                    .ToList();
            }
        }

        public List<Metall> ReadMetalle()
        {
            using (var context = string.IsNullOrEmpty(_drowssap) ? new VelvaTraCfDbContext() : new VelvaTraCfDbContext(_drowssap))
            {
                return context.Metalle
                    .Include(m => m.StoffeigenschaftsWerte)
                    .Include(m => m.StoffeigenschaftsWerte.Select(x => x.Eigenschaft))
                    .ToList();
            }
        }

        public List<PropertyChanges> ReadPropertyChangesListOfFormstoff(long formstoffId)
        {
            using (var database = string.IsNullOrEmpty(_drowssap) ? new VelvaTraCfDbContext() : new VelvaTraCfDbContext(_drowssap))
            {
                // Filters on the related moulding material's Id and loads process, property, unit
                // and dependency values with each change.
                return database.PropertyChanges
                            .Include(m => m.FormStoff)
                            .Include(m => m.FertigungsVerfahren)
                            .Include(m => m.Stoffeigenschaft)
                            .Include(m => m.Stoffeigenschaft.Einheit)
                            .Include(m => m.AbhaengigkeitsWerte)
                            .Where(m => m.FormStoff.Id == formstoffId)
                            .ToList();
            }
        }
        public List<SystemConfiguration> ReadSystemConfigurations()
        {
            using (var context = string.IsNullOrEmpty(_drowssap) ? new VelvaTraCfDbContext() : new VelvaTraCfDbContext(_drowssap))
            {
                return context.SystemConfigurations.ToList();
            }
        }
        public List<WerkstoffWerteFürWärmeleitzahl> ReadWerkstoffwerteFürWärmeleitfähigkeiten()
        {
            try
            {
                using (var context = string.IsNullOrEmpty(_drowssap) ? new VelvaTraCfDbContext() : new VelvaTraCfDbContext(_drowssap))
                {
                    // Unlike the other reads, a failure here is logged and returns null instead of
                    // propagating.
                    return context.WstWerteFürWärmeleitzahl.ToList();
                }
            }
            catch (Exception e)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + e.Message);
                return null;
            }
        }
        public override void UpdatePasswordIfNecessary()
        {
            var connectionString = ConnectionString;
            // The check is case-sensitive and only looks for the word, so any connection string
            // containing "Password" is left unchanged.
            if (!connectionString.Contains("Password"))
            {
                connectionString = connectionString.Trim();
                // A trailing semicolon is removed so that appending "; Password=" does not produce
                // an empty segment.
                connectionString = connectionString.TrimEnd(';');
                var engine = new System.Data.SqlServerCe.SqlCeEngine(connectionString);
                try
                {
                    var decrypted = FnWrapper.GetL9opft5789();
                    // The first Compact has no destination, so the file is compacted in place. The
                    // second writes the database again with the password added to the connection
                    // string.
                    engine.Compact(null);
                    engine.Compact(connectionString + "; Password=" + decrypted);
                }
                finally
                {
                    engine.Dispose();
                }
            }
        }

        private Stoffeigenschaft GetEigenschaft(VelvaTraCfDbContext context, Stoffeigenschaft eigenschaft)
        {
            if (eigenschaft == null)
            {
                return null;
            }

            // The lookup checks tracked rows, then the database, by Key. A property matched this
            // way replaces the caller's instance, while an unmatched one is added as new.
            var stoffEigenschaft = context.StoffEigenschaften.Local.SingleOrDefault(m => m.Key == eigenschaft.Key)
                ?? context.StoffEigenschaften.SingleOrDefault(m => m.Key == eigenschaft.Key);
            if (stoffEigenschaft == null)
            {
                stoffEigenschaft = context.StoffEigenschaften.Add(eigenschaft);
            }

            return stoffEigenschaft;
        }

        private Einheit GetEinheit(VelvaTraCfDbContext context, Einheit einheit)
        {
            if (einheit == null)
            {
                return null;
            }

            // The unit is matched by its short name, the same way GetEigenschaft matches
            // properties by Key.
            var dbEinheit = context.Einheiten.Local.SingleOrDefault(m => m.Kuerzel == einheit.Kuerzel)
                ?? context.Einheiten.SingleOrDefault(m => m.Kuerzel == einheit.Kuerzel);
            if (dbEinheit == null)
            {
                dbEinheit = context.Einheiten.Add(einheit);
            }

            return dbEinheit;
        }

        private FormStoff GetFormstoff(VelvaTraCfDbContext context, FormStoff formStoff)
        {
            // if no formstoff available, add the new one
            if (!context.Formstoffe.Any())
            {
                formStoff = context.Formstoffe.Add(formStoff);
                return formStoff;
            }

            // All rows are loaded with their polymer, because KurzzeichenKomplett is a C# method
            // and the comparison has to run in memory after ToList.
            var kvpFormStoffs = context.Formstoffe
                .Include(m => m.Polymer)
                .ToList()
                .Select(x => new KeyValuePair<long, String>(x.Id, x.KurzzeichenKomplett("de")))
                .ToList();

            var found = false;
            foreach (var kvp in kvpFormStoffs)
            {
                if (kvp.Value != formStoff.KurzzeichenKomplett("de"))
                {
                    continue;
                }

                // Find returns the tracked entity with the matching short designation, which
                // replaces the caller's object so no second row is added.
                formStoff = context.Formstoffe.Find(kvp.Key);
                found = true;
                break;
            }

            if (!found)
            {
                formStoff = context.Formstoffe.Add(formStoff);
            }

            return formStoff;
        }

        private void InsertOneMetall(VelvaTraCfDbContext context, Metall metall)
        {
            metall.StoffeigenschaftsWerte.ForEach(sew =>
                {
                    // The unit is resolved before the property. A new property added in the next
                    // line then refers to the existing unit row and does not bring its own copy.
                    sew.Eigenschaft.Einheit = GetEinheit(context, sew.Eigenschaft.Einheit);
                    sew.Eigenschaft = GetEigenschaft(context, sew.Eigenschaft);
                }
            );
            context.Metalle.Add(metall);
        }

        private void InsertOnePropertyChanges(VelvaTraCfDbContext context, PropertyChanges propChanges)
        {

            // A new property and its values are only added when the property key is not yet stored.
            // Otherwise the stored property is used and the polymer and moulding material are
            // resolved against stored rows.
            var eigenschaft = context.StoffEigenschaften.SingleOrDefault(m => m.Key == propChanges.Stoffeigenschaft.Key);
            if (eigenschaft == null)
            {
                propChanges.Stoffeigenschaft.Created = propChanges.Stoffeigenschaft.Updated = DateTime.Now;
                propChanges.Stoffeigenschaft.Einheit = GetEinheit(context, propChanges.Stoffeigenschaft.Einheit);
                context.StoffEigenschaften.Add(propChanges.Stoffeigenschaft);

                var polymer = context.Polymere.SingleOrDefault(m => m.Kuerzel == propChanges.FormStoff.Polymer.Kuerzel);
                if (polymer == null)
                {
                    polymer = context.Polymere.Add(propChanges.FormStoff.Polymer);
                }
                // The polymer is replaced before GetFormstoff, so a newly added moulding material
                // points to the polymer row already stored.
                propChanges.FormStoff.Polymer = polymer;

                propChanges.FormStoff = GetFormstoff(context, propChanges.FormStoff);

                propChanges.FormStoff
                    .StoffeigenschaftsWerte
                    .ForEach(m =>
                    {
                        // Every property value of the resolved moulding material is pointed at the
                        // new property and added as a new value row.
                        m.Eigenschaft = propChanges.Stoffeigenschaft;
                        context.StoffEigenschaftsWerte.Add(m);
                    }
                );
            }
            else
            {
                propChanges.Stoffeigenschaft = eigenschaft;
                propChanges.FormStoff.Polymer = context.Polymere.SingleOrDefault(m => m.Kuerzel == propChanges.FormStoff.Polymer.Kuerzel) ?? propChanges.FormStoff.Polymer;
                propChanges.FormStoff = GetFormstoff(context, propChanges.FormStoff);
            }

            context.PropertyChanges.Add(propChanges);
        }

        private void InsertOrUpdateOneFormstoff(VelvaTraCfDbContext context, FormStoff centralDbFormstoff)
        {
            // The full graph of every moulding material is loaded, because matching uses
            // KurzzeichenKomplettProperty in memory.
            var formstoffe = context.Formstoffe
                .Include(m => m.Polymer)
                .Include(m => m.StoffeigenschaftsWerte)
                .Include(m => m.StoffeigenschaftsWerte.Select(x => x.Eigenschaft))
                .Include(m => m.ZusatzStoffAnteile)
                .Include(m => m.ZusatzStoffAnteile.Select(x => x.FormmasseZusatzStoff))
                .ToList();

            // SingleOrDefault throws when two local materials share the same complete short
            // designation, and the caller's catch then logs it.
            var localDbFormstoff = formstoffe.SingleOrDefault(m => m.KurzzeichenKomplettProperty == centralDbFormstoff.KurzzeichenKomplettProperty);

            if (localDbFormstoff == null)
            {
                centralDbFormstoff.Polymer = context.Polymere.SingleOrDefault(m => m.Kuerzel == centralDbFormstoff.Polymer.Kuerzel) ?? centralDbFormstoff.Polymer;
                centralDbFormstoff.StoffeigenschaftsWerte.ForEach(sew => sew.Eigenschaft = GetEigenschaft(context, sew.Eigenschaft));
                context.Formstoffe.Add(centralDbFormstoff);
            }
            else
            {
                // The incoming polymer is replaced by the stored one with the local polymer's
                // short name, and is kept only when none is found.
                centralDbFormstoff.Polymer = context.Polymere.SingleOrDefault(m => m.Kuerzel == localDbFormstoff.Polymer.Kuerzel) ?? centralDbFormstoff.Polymer;

                // Only values for missing property keys are added, so existing values are never
                // changed. For example, with local keys A and B and incoming keys B and C, only C
                // is added.
                foreach (var telvibexSe in centralDbFormstoff.StoffeigenschaftsWerte)
                {
                    if (!localDbFormstoff.StoffeigenschaftsWerte.Any(m => m.Eigenschaft.Key == telvibexSe.Eigenschaft.Key))
                    {
                        telvibexSe.Eigenschaft = GetEigenschaft(context, telvibexSe.Eigenschaft);
                        localDbFormstoff.StoffeigenschaftsWerte.Add(telvibexSe);
                    }
                }
            }
        }
    }
}
