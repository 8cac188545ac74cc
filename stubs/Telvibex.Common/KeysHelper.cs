// Stand-in for the maker's Telvibex.Common.KeysHelper: keeps the toolkit key for the shared helpers.
namespace Telvibex.Common
{
    public static partial class KeysHelper
    {
        public static string WpfToolKitKey { get; set; }
    }
}
