/*
 * Reverts the schema's starting migration: applying it changes nothing, and rolling it back
 * empties the database of all tables this model owns. Down works in three phases (foreign keys,
 * then indexes, then tables), so no table is ever dropped while another still holds a constraint
 * pointing at it.
 */
namespace VelvaTra.DataService.Migrations
{
    using System.Data.Entity.Migrations;

    public partial class Init : DbMigration
    {
        /// <summary>
        /// Left empty, so applying this migration only records its Id in the migrations history
        /// table and leaves the schema untouched.
        /// </summary>
        public override void Up()
        {
        }

        /// <summary>
        /// The tables removed here must already exist when this runs, because each DropTable,
        /// DropIndex and DropForeignKey call fails on a missing object.
        /// </summary>
        public override void Down()
        {
            // Every foreign key is removed before any table, which frees the DropTable calls below
            // from following dependency order.
            DropForeignKey("dbo.PropertyChanges", "VerarbeitungsEigenschaft_Id", "dbo.VerarbeitungsEigenschaften");
            DropForeignKey("dbo.PropertyChanges", "Stoffeigenschaft_Id", "dbo.Stoffeigenschaften");
            DropForeignKey("dbo.PropertyChanges", "FormStoff_Id", "dbo.FormStoffe");
            DropForeignKey("dbo.PropertyChanges", "FertigungsVerfahren_Id", "dbo.Fertigungsverfahren");
            // The only constraint that points at PropertyChanges, so that table can be dropped
            // before AbhaengigkeitsWerte further down.
            DropForeignKey("dbo.AbhaengigkeitsWerte", "PropertyChanges_Id", "dbo.PropertyChanges");
            DropForeignKey("dbo.StoffEigenschaftswerte", "Metall_Id", "dbo.Metalle");
            DropForeignKey("dbo.ZusatzStoffAnteile", "FormStoff_Id", "dbo.FormStoffe");
            DropForeignKey("dbo.ZusatzStoffAnteile", "FormmasseZusatzStoff_Id", "dbo.ZusatzStoffe");
            DropForeignKey("dbo.StoffEigenschaftswerte", "FormmasseZusatzStoff_Id", "dbo.ZusatzStoffe");
            DropForeignKey("dbo.VerarbeitungsEigenschaftsWerte", "FormStoff_Id", "dbo.FormStoffe");
            DropForeignKey("dbo.VerarbeitungsEigenschaftsWerte", "VerarbeitungsEigenschaft_Id", "dbo.VerarbeitungsEigenschaften");
            // Norms, Fertigungsverfahren and Einheiten are referenced from several tables, so they
            // become droppable only after all these links are gone.
            DropForeignKey("dbo.VerarbeitungsEigenschaften", "PruefNorm_Id", "dbo.Norms");
            DropForeignKey("dbo.VerarbeitungsEigenschaften", "FertigungsVerfahren_Id", "dbo.Fertigungsverfahren");
            DropForeignKey("dbo.VerarbeitungsEigenschaften", "Einheit_Id", "dbo.Einheiten");
            DropForeignKey("dbo.StoffEigenschaftswerte", "FormStoff_Id", "dbo.FormStoffe");
            DropForeignKey("dbo.StoffEigenschaftswerte", "Eigenschaft_Id", "dbo.Stoffeigenschaften");
            DropForeignKey("dbo.Stoffeigenschaften", "Pruefnorm_Id", "dbo.Norms");
            DropForeignKey("dbo.Stoffeigenschaften", "Einheit_Id", "dbo.Einheiten");
            DropForeignKey("dbo.FormStoffe", "Polymer_Id", "dbo.Polymere");
            DropForeignKey("dbo.FormStoffe", "Norm_Id", "dbo.Norms");
            // Unique indexes created under an explicit name are removed by that name. Indexes on
            // foreign key columns are removed by their column list, which must match the columns
            // the index was built on.
            DropIndex("dbo.SystemConfigurations", "UIDX_Key_Section");
            DropIndex("dbo.PropertyChanges", new[] { "VerarbeitungsEigenschaft_Id" });
            DropIndex("dbo.PropertyChanges", new[] { "Stoffeigenschaft_Id" });
            DropIndex("dbo.PropertyChanges", new[] { "FormStoff_Id" });
            DropIndex("dbo.PropertyChanges", new[] { "FertigungsVerfahren_Id" });
            DropIndex("dbo.Metalle", "UIDX_Metall_Bezeichnung");
            DropIndex("dbo.ZusatzStoffe", "UIDX_ZusatzStoff_Kuerzel");
            DropIndex("dbo.ZusatzStoffAnteile", new[] { "FormStoff_Id" });
            DropIndex("dbo.ZusatzStoffAnteile", new[] { "FormmasseZusatzStoff_Id" });
            DropIndex("dbo.VerarbeitungsEigenschaften", new[] { "PruefNorm_Id" });
            DropIndex("dbo.VerarbeitungsEigenschaften", new[] { "FertigungsVerfahren_Id" });
            DropIndex("dbo.VerarbeitungsEigenschaften", new[] { "Einheit_Id" });
            DropIndex("dbo.VerarbeitungsEigenschaftsWerte", new[] { "FormStoff_Id" });
            DropIndex("dbo.VerarbeitungsEigenschaftsWerte", new[] { "VerarbeitungsEigenschaft_Id" });
            DropIndex("dbo.Stoffeigenschaften", new[] { "Pruefnorm_Id" });
            DropIndex("dbo.Stoffeigenschaften", new[] { "Einheit_Id" });
            DropIndex("dbo.Stoffeigenschaften", "UIDX_StoffEigenSch_Name");
            DropIndex("dbo.StoffEigenschaftswerte", new[] { "Metall_Id" });
            DropIndex("dbo.StoffEigenschaftswerte", new[] { "FormmasseZusatzStoff_Id" });
            DropIndex("dbo.StoffEigenschaftswerte", new[] { "FormStoff_Id" });
            DropIndex("dbo.StoffEigenschaftswerte", new[] { "Eigenschaft_Id" });
            DropIndex("dbo.Polymere", "UIDX_Polymer_Kuerzel");
            DropIndex("dbo.Norms", "UIDX_KurzBezeichnung");
            DropIndex("dbo.FormStoffe", new[] { "Polymer_Id" });
            DropIndex("dbo.FormStoffe", new[] { "Norm_Id" });
            DropIndex("dbo.Fertigungsverfahren", "UIDX_FertVerf_Bezeichnung");
            DropIndex("dbo.Einheiten", "UIDX_Einheit_Kuerzel");
            DropIndex("dbo.AbhaengigkeitsWerte", new[] { "PropertyChanges_Id" });
            // No foreign key or index of this table is removed above, so it needs no preparation
            // before being dropped.
            DropTable("dbo.WstWerteFuerWaermeleitzahl");
            DropTable("dbo.SystemConfigurations");
            DropTable("dbo.PropertyChanges");
            DropTable("dbo.Metalle");
            DropTable("dbo.ZusatzStoffe");
            DropTable("dbo.ZusatzStoffAnteile");
            DropTable("dbo.VerarbeitungsEigenschaften");
            DropTable("dbo.VerarbeitungsEigenschaftsWerte");
            DropTable("dbo.Stoffeigenschaften");
            DropTable("dbo.StoffEigenschaftswerte");
            DropTable("dbo.Polymere");
            DropTable("dbo.Norms");
            DropTable("dbo.FormStoffe");
            DropTable("dbo.Fertigungsverfahren");
            DropTable("dbo.Einheiten");
            // Listed last but free of dependencies by now, since its key to PropertyChanges was
            // dropped in the first phase.
            DropTable("dbo.AbhaengigkeitsWerte");
        }
    }
}
