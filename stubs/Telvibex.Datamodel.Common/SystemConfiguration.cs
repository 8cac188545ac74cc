// Stand-in for Telvibex.Datamodel.Common.SystemConfiguration (maker's data model): one setting
// (Key within Section) with its text value.
namespace Telvibex.Datamodel.Common
{
    public partial class SystemConfiguration : ObjBase
    {
        public string Section { get; set; }

        public string Key { get; set; }

        public string Value { get; set; }
    }
}
