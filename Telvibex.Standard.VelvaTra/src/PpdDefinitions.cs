/*
 * Groups two German display constants and two enums. The class is abstract and only serves as a
 * container for these definitions.
 */
namespace Telvibex.Standard.VelvaTra
{
    public abstract class PpdDefinitions
    {
        public const string AnwendungsEigenschaft_ZaehigkeitsFaktor = "Zähigkeits-Faktor";
        public const string AnwendungsEigenschaft_SchaedigungsFaktor = "Schädigungs-Faktor";

        public enum ETypeOfFormstoff
        {
            DataBase,
            Own
        }

        /// <summary>
        /// The values are set explicitly to 1 and 2, and each Zahnrad keeps one of them for its
        /// whole lifetime.
        /// </summary>
        public enum ETypeOfGetriebeKontext
        {
            Ritzel = 1,
            Rad = 2
        }
    }
}
