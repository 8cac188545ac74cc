// Stand-in for the maker's Telvibex.Common.FnWrapper, which hands out hidden values (keys,
// passwords). It holds no real value and decodes nothing: each method returns a plain
// placeholder that the other stand-ins accept.
namespace Telvibex.Common
{
    public static partial class FnWrapper
    {
        public const string Platzhalter = "placeholder";

        public static string GetL9opft5789() => Platzhalter;

        public static string GetTfg6778912() => Platzhalter;

        public static string GetBlaXy54689z() => Platzhalter;

        public static byte[] GetJoijuWfdupw() => new byte[32];
    }
}
