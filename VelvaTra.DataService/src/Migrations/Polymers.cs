/*
 * Adds a nullable English short-name column to the polymer table and removes it again on rollback.
 */
namespace VelvaTra.DataService.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Polymers : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Polymere", "KuerzelEn", c => c.String(maxLength: 4000));
        }
        
        public override void Down()
        {
            // Rolling back discards every value stored in this column.
            DropColumn("dbo.Polymere", "KuerzelEn");
        }
    }
}
