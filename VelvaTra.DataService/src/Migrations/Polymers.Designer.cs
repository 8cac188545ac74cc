namespace VelvaTra.DataService.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed partial class Polymers : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Polymers));
        
        string IMigrationMetadata.Id
        {
            get { return "202305220856504_Polymers"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
