/*
 * Texts for the shared deformation values in the user interface language.
 */
using VelvaTra.Language.Properties;
using static Telvibex.Common.Logics.Deformationskennwerte;

namespace VelvaTra.Shared.Wpf
{
    public static class LanguageHelper
    {
        /// <summary>
        /// Short description of a deformation type (e.g. for tables and print-outs); empty text
        /// when no type is chosen.
        /// </summary>
        public static string GetTypeOfDeformationsTypAsShortText(ETypeOfDeformationsTyp? typeOfDeformationsTyp)
        {
            switch (typeOfDeformationsTyp)
            {
                case ETypeOfDeformationsTyp.Sprödhart_Trennbruchversagen:
                    return Resources.Sprödharte_Kunststoffe_mit_Trennbruchversagen__Bruchdehnung_klgl_4_short;
                case ETypeOfDeformationsTyp.Zähhart_BegrenzteVerformbarkeit:
                    return Resources.Zähharte_Kunststoffe_mit_begrenzter_Verformbarkeit_oder_Craze_Verformung_mit_Riss_Stopper__Streckgrenzdehnung_klgl_4____short;
                case ETypeOfDeformationsTyp.Zähhart_AusgeprägteVerstreckbarkeit:
                    return Resources.Zähharte_Kunststoffe_mit_ausgeprägter_Verstreckbarkeit__Streckgrenzdehnung__gr_4___bis_20__;
                case ETypeOfDeformationsTyp.Flexibel_Weichelastisch:
                    return Resources.Flexible_oder_weichelastische_Kunststoffe__Shore__kgl_60_D__mit_Ersatzstreckgrenzen;
                default:
                    return string.Empty;
            }
        }
    }
}
