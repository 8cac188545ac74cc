/*
 * Holds the names of orientation reference values, which Result switches on to find their
 * dependency.
 */
using VelvaTra.Language.Properties;

namespace VelvaTra.Shared.Common
{
    public abstract class Definitions
    {
        public const string ORIENTIERUNG_Querkontraktionszahl = "Querkontraktionszahl";
        public const string ORIENTIERUNG_Querkontraktionszahl_Umfang = "QuerkontraktionszahlUmfang";
    }
}
