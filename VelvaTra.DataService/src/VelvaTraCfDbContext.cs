/*
 * Defines the Entity Framework 6 Code First model for the material database and opens it through
 * SQL Server Compact. A caller creates the context with either the named connection string or a
 * password, which is inserted into a connection string for VelvaTra.dat in the data
 * directory. The password constructor also turns off proxies and lazy loading. When EF first
 * builds the model, OnModelCreating maps each entity to its table, keeps the EntityState property
 * out of every mapping and sets required and length limits on key text columns. It then calls
 * CreateUniqueIndexes, which adds unique index annotations that shape the schema EF generates.
 */
using Telvibex.Datamodel.Common;
using Telvibex.Datamodel.Metalle;
using Telvibex.Datamodel.Plastics;
using Telvibex.LoggingService;
using Telvibex.Standard.VelvaTra;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.Annotations;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Data.SqlServerCe;
using System.Linq;

namespace VelvaTra.DataService
{
  /// <summary>
  /// EF6 builds the model once per AppDomain, on first use of a context of this type, and caches
  /// it. OnModelCreating therefore runs once, not for each instance, so a change to the mapping
  /// takes effect only in a new process.
  /// </summary>
  public class VelvaTraCfDbContext : DbContext
  {
    #region konstruktoren zum context

    /// <summary>
    /// Reads the connection named VelvaTraCf from the application configuration. Unlike the
    /// password constructor, it leaves proxy creation and lazy loading at their EF defaults, so
    /// entities loaded through the two constructors can behave differently.
    /// </summary>
    public VelvaTraCfDbContext()
        : base("name=VelvaTraCf")
    {
    }


    /// <summary>
    /// Builds the SqlCeConnection itself and passes true, so the context owns the connection and
    /// disposes it with the context. |DataDirectory| is replaced by the application's data
    /// directory when the connection opens.
    /// </summary>
    public VelvaTraCfDbContext(string drowssap)
      : base(new SqlCeConnection($"Data Source=|DataDirectory|VelvaTra.dat; Password={drowssap}"), true)
    {
			// With proxies and lazy loading off, entities are plain instances of their own
			// classes. Navigation properties such as Polymer on FormStoff stay null unless they
			// are loaded with Include or set by hand.
			Configuration.ProxyCreationEnabled = false;
			Configuration.LazyLoadingEnabled = false;
    }

    #endregion konstruktoren zum context

    #region DbSets

    public DbSet<AbhaengigkeitsWerte> AbhaengigkeitsWerte { get; set; }

    public DbSet<Einheit> Einheiten { get; set; }

    public DbSet<Fertigungsverfahren> Fertigungsverfahren { get; set; }

    public DbSet<FormStoff> Formstoffe { get; set; }

    public DbSet<Metall> Metalle { get; set; }

    public DbSet<Polymer> Polymere { get; set; }

    public DbSet<PropertyChanges> PropertyChanges { get; set; }

    public DbSet<Stoffeigenschaft> StoffEigenschaften { get; set; }

    public DbSet<StoffEigenschaftsWert> StoffEigenschaftsWerte { get; set; }

    public DbSet<SystemConfiguration> SystemConfigurations { get; set; }

    public DbSet<WerkstoffWerteFürWärmeleitzahl> WstWerteFürWärmeleitzahl { get; set; }

    #endregion DbSets

    #region add new from file
    /// <summary>
    /// Copies the tracked entries into a list first, so the loop walks a snapshot. Each entity is
    /// cast to ObjBase, which gives null for entities of any other type, and the result is
    /// discarded. Because the method is static and takes the tracker as a parameter, it works on
    /// the ChangeTracker of any context.
    /// </summary>
    public static void DisplayTrackedEntities(DbChangeTracker changeTracker)
    {
      try
      {
        IEnumerable<DbEntityEntry> entries = changeTracker.Entries();
        foreach (DbEntityEntry entry in entries.ToList())
        {
          _ = entry.Entity as ObjBase;
        }
      }
      catch (Exception)
      {
      }
    }

    #endregion add new from file

    #region EntityFramework Crap

    /// <summary>
    /// This method is used to customize conventional behaviors of Code First models that are discovered
    /// </summary>
    /// <param name="modelBuilder">Instance that allows to configure a model for a context using the Code First</param>
    protected override void OnModelCreating(DbModelBuilder modelBuilder)
    {
      // Applies the base conventions first; the fluent calls below then override them for the
      // properties they configure.
      base.OnModelCreating(modelBuilder);
      // Ausnahmen der POCO Trackung (definition, world)
      modelBuilder.Entity<AbhaengigkeitsWerte>().Ignore(m => m.EntityState);

      // Required plus a maximum length of 32 makes these columns non-null and length-limited. By
      // default, EF6 validation rejects a null or longer value on SaveChanges before the database
      // is reached.
      modelBuilder.Entity<AbhaengigkeitsWerte>().ToTable("AbhaengigkeitsWerte");
      modelBuilder.Entity<AbhaengigkeitsWerte>()
        .Property(m => m.XWert)
        .IsRequired()
        .HasMaxLength(32);

      modelBuilder.Entity<AbhaengigkeitsWerte>()
        .Property(m => m.YWertVon)
        .IsRequired()
        .HasMaxLength(32);

      modelBuilder.Entity<AbhaengigkeitsWerte>()
        .Property(m => m.YWertBis)
        .IsRequired()
        .HasMaxLength(32);

      // Ausnahmen der POCO Trackung (definition, world)
      modelBuilder.Entity<PropertyChanges>().Ignore(m => m.EntityState);

      modelBuilder.Entity<PropertyChanges>().ToTable("PropertyChanges");

      // The FormStoff reference is required, so its foreign key column is not nullable and a
      // PropertyChanges row cannot be saved without a FormStoff.
      modelBuilder.Entity<PropertyChanges>()
        .HasRequired(m => m.FormStoff);

      modelBuilder.Entity<PropertyChanges>()
        .Property(m => m.TypeOfAbhaengigkeit)
        .IsRequired();

      modelBuilder.Entity<PropertyChanges>()
        .Property(m => m.TypeOfYWert)
        .IsRequired();

      modelBuilder.Entity<PropertyChanges>()
        .Property(m => m.TypeOfXWert)
        .IsRequired();

      // CHECKED
      // Ausnahmen der POCO Trackung (definition, world)
      modelBuilder.Entity<Einheit>().Ignore(m => m.EntityState);

      modelBuilder.Entity<Einheit>().ToTable("Einheiten");

      modelBuilder.Entity<Einheit>()
        .Property(m => m.Kuerzel)
        .IsRequired()
        .HasMaxLength(30);


      //CHECKED
      // Ausnahmen der POCO Trackung (definition, world)
      modelBuilder.Entity<Fertigungsverfahren>().Ignore(m => m.EntityState);

      modelBuilder.Entity<Fertigungsverfahren>().ToTable("Fertigungsverfahren");

      modelBuilder.Entity<Fertigungsverfahren>()
        .Property(m => m.Bezeichnung)
        .IsRequired()
        .HasMaxLength(50);

      // Ausnahmen der POCO Trackung (definition, world)
      modelBuilder.Entity<FormStoff>().Ignore(m => m.EntityState);
		// AnwendungsEigenschaftsWerte is left out of the model entirely, so it gets no table or
		// column and this context never loads or saves it.
		modelBuilder.Entity<FormStoff>().Ignore(m => m.AnwendungsEigenschaftsWerte);

      modelBuilder.Entity<FormStoff>().ToTable("FormStoffe");

			// Every FormStoff must point at a Polymer. Under the password constructor, that
			// Polymer has to be included explicitly when reading.
			modelBuilder.Entity<FormStoff>().HasRequired(m => m.Polymer);

      // CHECKED
      // Ausnahmen der POCO Trackung (definition, world)
      modelBuilder.Entity<Metall>().Ignore(m => m.EntityState);

      modelBuilder.Entity<Metall>().ToTable("Metalle");

      modelBuilder.Entity<Metall>()
        .Property(m => m.Bezeichnung)
        .IsRequired()
        .HasMaxLength(120);

      // Ausnahmen der POCO Trackung (definition, world)
      modelBuilder.Entity<Polymer>().Ignore(m => m.EntityState);

      modelBuilder.Entity<Polymer>().ToTable("Polymere");

      modelBuilder.Entity<Polymer>()
        .Property(m => m.Kuerzel)
        .IsRequired()
        .HasMaxLength(50);

      modelBuilder.Entity<Polymer>()
        .Property(m => m.PolymerStruktur)
        .IsRequired();


      // CHECKED
      // Ausnahmen der POCO Trackung (definition, world)
      modelBuilder.Entity<Stoffeigenschaft>().Ignore(m => m.EntityState);

      modelBuilder.Entity<Stoffeigenschaft>().ToTable("Stoffeigenschaften");

      modelBuilder.Entity<Stoffeigenschaft>()
        .Property(m => m.Name)
        .IsRequired()
        .HasMaxLength(50);

      modelBuilder.Entity<Stoffeigenschaft>()
        .Property(m => m.TypeOfValue)
        .IsRequired();

      // CHECKED
      // Ausnahmen der POCO Trackung (definition, world)
      modelBuilder.Entity<StoffEigenschaftsWert>().Ignore(m => m.EntityState);

      // Each StoffEigenschaftsWert must reference its Stoffeigenschaft through Eigenschaft, so the
      // foreign key column is non-null.
      modelBuilder.Entity<StoffEigenschaftsWert>().ToTable("StoffEigenschaftswerte");

      modelBuilder.Entity<StoffEigenschaftsWert>()
        .HasRequired(m => m.Eigenschaft);

      // Ausnahmen der POCO Trackung (definition, world)
      modelBuilder.Entity<VerarbeitungsEigenschaft>().Ignore(m => m.EntityState);

      // VerarbeitungsEigenschaft, VerarbeitungsEigenschaftsWert, FormmasseZusatzStoff and
      // ZusatzStoffAnteil have no DbSet. Calling Entity<T>() here adds them to the model, so they
      // are reached through Set<T>() or through navigation properties.
      modelBuilder.Entity<VerarbeitungsEigenschaft>().ToTable("VerarbeitungsEigenschaften");

      modelBuilder.Entity<VerarbeitungsEigenschaft>()
        .HasRequired(m => m.FertigungsVerfahren);

      modelBuilder.Entity<VerarbeitungsEigenschaft>()
        .Property(m => m.Bezeichnung)
        .IsRequired()
        .HasMaxLength(50);

      modelBuilder.Entity<VerarbeitungsEigenschaft>()
        .Property(m => m.TypeOfValue)
        .IsRequired();

      // Ausnahmen der POCO Trackung (definition, world)
      modelBuilder.Entity<VerarbeitungsEigenschaftsWert>().Ignore(m => m.EntityState);

      modelBuilder.Entity<VerarbeitungsEigenschaftsWert>().ToTable("VerarbeitungsEigenschaftsWerte");

      // Ausnahmen der POCO Trackung (definition, world)
      modelBuilder.Entity<FormmasseZusatzStoff>().Ignore(m => m.EntityState);

      modelBuilder.Entity<FormmasseZusatzStoff>().ToTable("ZusatzStoffe");

      modelBuilder.Entity<FormmasseZusatzStoff>()
        .Property(m => m.Kuerzel)
        .IsRequired()
        .HasMaxLength(50);


      // Ausnahmen der POCO Trackung (definition, world)
      modelBuilder.Entity<ZusatzStoffAnteil>().Ignore(m => m.EntityState);

      modelBuilder.Entity<ZusatzStoffAnteil>().ToTable("ZusatzStoffAnteile");

      modelBuilder.Entity<ZusatzStoffAnteil>()
        .HasRequired(m => m.FormmasseZusatzStoff);

      // Ausnahmen der POCO Trackung (definition, world)
      modelBuilder.Entity<WerkstoffWerteFürWärmeleitzahl>().Ignore(m => m.EntityState);

      modelBuilder.Entity<WerkstoffWerteFürWärmeleitzahl>().ToTable("WstWerteFuerWaermeleitzahl");

      modelBuilder.Entity<WerkstoffWerteFürWärmeleitzahl>()
        .Property(m => m.Kuerzel)
        .IsRequired()
        .HasMaxLength(100);

      modelBuilder.Entity<WerkstoffWerteFürWärmeleitzahl>()
        .Property(m => m.Bezeichnung)
        .IsRequired()
        .HasMaxLength(250);

      // Runs last, so the index annotations land on the same property configurations that got
      // their lengths above. Both settings end up on one column; for example, Polymer.Kuerzel
      // becomes a unique column of at most 50 characters.
      CreateUniqueIndexes(modelBuilder);
    }

    #endregion EntityFramework Crap

    #region eindeutige Schlüsselfelder


    /// <summary>
    /// The annotations only affect the schema EF generates when it creates the database from this
    /// model. At run time, a duplicate is stopped by the database index, which shows up as a
    /// DbUpdateException on SaveChanges.
    /// </summary>
    private void CreateUniqueIndexes(DbModelBuilder modelBuilder)
    {
      // Key and Section share the index name UIDX_Key_Section with Order 1 and 2, which makes one
      // composite index. Only the pair must be unique: the same Key may appear in two sections,
      // but not twice in one section.
      _ = modelBuilder.Entity<SystemConfiguration>()
        .Property(m => m.Key)
        .HasColumnAnnotation("Index",
          new IndexAnnotation(new IndexAttribute("UIDX_Key_Section")
          { IsUnique = true, Order = 1 }));

      _ = modelBuilder.Entity<SystemConfiguration>()
        .Property(m => m.Section)
        .HasColumnAnnotation("Index",
          new IndexAnnotation(new IndexAttribute("UIDX_Key_Section")
          { IsUnique = true, Order = 2 }));

      // Each of these indexes covers one column, and each has its own name, so they are separate
      // indexes rather than parts of a composite one.
      _ = modelBuilder.Entity<Polymer>()
        .Property(m => m.Kuerzel)
        .HasColumnAnnotation("Index",
          new IndexAnnotation(new IndexAttribute("UIDX_Polymer_Kuerzel")
          { IsUnique = true, Order = 1 }));

      _ = modelBuilder.Entity<Einheit>()
        .Property(m => m.Kuerzel)
        .HasColumnAnnotation("Index",
          new IndexAnnotation(new IndexAttribute("UIDX_Einheit_Kuerzel")
          { IsUnique = true, Order = 1 }));

			_ = modelBuilder.Entity<Fertigungsverfahren>()
				.Property(m => m.Bezeichnung)
				.HasColumnAnnotation("Index",
					new IndexAnnotation(new IndexAttribute("UIDX_FertVerf_Bezeichnung")
					{ IsUnique = true, Order = 1 }));

			_ = modelBuilder.Entity<FormmasseZusatzStoff>()
        .Property(m => m.Kuerzel)
        .HasColumnAnnotation("Index",
          new IndexAnnotation(new IndexAttribute("UIDX_ZusatzStoff_Kuerzel")
          { IsUnique = true, Order = 1 }));

      _ = modelBuilder.Entity<Stoffeigenschaft>()
        .Property(m => m.Name)
        .HasColumnAnnotation("Index",
          new IndexAnnotation(new IndexAttribute("UIDX_StoffEigenSch_Name")
          { IsUnique = true, Order = 1 }));

      _ = modelBuilder.Entity<Metall>()
        .Property(m => m.Bezeichnung)
        .HasColumnAnnotation("Index",
          new IndexAnnotation(new IndexAttribute("UIDX_Metall_Bezeichnung")
          { IsUnique = true, Order = 1 }));

      // Norm has no DbSet and no ToTable call; this line alone adds it to the model, and its table
      // name follows EF's conventions.
      _ = modelBuilder.Entity<Norm>()
        .Property(m => m.Kurzbezeichnung)
        .HasColumnAnnotation("Index",
          new IndexAnnotation(new IndexAttribute("UIDX_KurzBezeichnung")
          { IsUnique = true, Order = 1 }));
    }

    #endregion eindeutige Schlüsselfelder
  }
}
