/*
 * Sets up migrations for the design database context with no seed data.
 */
namespace VelvaTra.DataService.Migrations
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;

    internal sealed class Configuration : DbMigrationsConfiguration<VelvaTra.DataService.VelvaTraCfDbContext>
    {
        public Configuration()
        {
            // Schema changes reach the database only through explicit migration classes such as
            // those above.
            AutomaticMigrationsEnabled = false;
        }

        protected override void Seed(VelvaTra.DataService.VelvaTraCfDbContext context)
        {
        }
    }
}
