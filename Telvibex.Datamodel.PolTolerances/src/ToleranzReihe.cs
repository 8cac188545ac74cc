/*
 * Classifies a tolerance series by manufacturing-precision class and maps each class to a German
 * display label with umlauts and hyphenation restored.
 */
using Telvibex.Datamodel.Common;

namespace Telvibex.Datamodel.PolTolerances
{
    public class ToleranzReihe : ObjBase
    {
        #region Private Variablen
        /// <summary>
        /// Defaults to Normalfertigung, the member with value 0.
        /// </summary>
        private EToleranzreihe _typ;
        #endregion

        #region Aufzählungen
        public enum EToleranzreihe
        {
            Normalfertigung = 0,
            Genaufertigung = 1,
            Praezisionsfertigung = 2,
            PraezisionsSonderfertigung = 3
        }
        #endregion

        #region Öffentliche Eigenschaften
        public EToleranzreihe Typ { get => _typ; set => _typ = value; }
        #endregion

        #region Öffentliche Methoden
        /// <summary>
        /// Being static, this can label a raw enum value without a ToleranzReihe instance, so
        /// Praezisionsfertigung gives "Präzisionsfertigung".
        /// </summary>
        public static string GetTypeAsReadableText(EToleranzreihe typ)
        {
            switch (typ)
            {
                case EToleranzreihe.Genaufertigung:
                    return "Genaufertigung";
                case EToleranzreihe.Normalfertigung:
                    return "Normalfertigung";
                case EToleranzreihe.Praezisionsfertigung:
                    return "Präzisionsfertigung";
                case EToleranzreihe.PraezisionsSonderfertigung:
                    return "Präzisions-Sonderfertigung";
            }
            // Reached only for values outside the four named members, such as an integer cast to
            // the enum.
            return null;
        }
        #endregion
    }
}
