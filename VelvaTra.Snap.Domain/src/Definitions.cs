/*
 * Collects the definitions the snap domain shares. These are fixed result and parameter key
 * strings, two localized texts, and the single JSON settings object used to store and copy domain
 * objects. It also declares the enums that classify spring elements, cross-sections, snap
 * elements, snap groups and material pairs. Extension methods turn cross-section, snap-element and
 * spring-element enum values into localized display text. The settings object is the only mutable
 * state here, and every caller of the property shares it.
 */
using Newtonsoft.Json;
using VelvaTra.Language.Properties;
using JsonNet.ContractResolvers;
using System; 

namespace VelvaTra.Snap.Domain 
{
    public static class Definitions
    {
        #region constant strings

        /// <summary>
        /// Static readonly fields read their resource once, when the class is first used. A later
        /// change of UI culture therefore does not change these two texts, unlike the resource
        /// lookups in the methods below, which read the resource on every call.
        /// </summary>
        public static readonly string CHART_X_PARAM_WULSTRASTE_WINKEL =  Resources.Füge__und_Lösewinkel__Wulst_Raste_;
        /// <summary>
        /// A const is copied into every assembly that reads it when that assembly is compiled. A
        /// changed value only reaches other assemblies once they are rebuilt.
        /// </summary>
        public const string DATACONTAINER_VERSION = "1.1";
        public static readonly string INFO_AUSSERHALB_FÜGE_LÖSEKRAFT_BERECHNUNG = Resources.Mit_den_angebenen_Werten__für_Wanddicke__Öffnungs_;

        /// <summary>
        /// Result keys are constant, unlocalized strings, so they stay the same in every UI
        /// language. Some contain spaces, parentheses or a percent sign, so any lookup must use the
        /// exact spelling.
        /// </summary>
        public const string RESULT_AuslenkkraftFürKippbewegung = "AuslenkkraftFürKippbewegung";
        public const string RESULT_FiktiveFugenlänge_Außenteil = "fiktive Fugenlänge (Außenteil)";
        public const string RESULT_FiktiveFugenlänge_Innenteil = "fiktive Fugenlänge (Innenteil)";
        public const string RESULT_FügeBzwLösewinkel = "FügeBzwLöseWinkel";
        public const string RESULT_Fügekraft = "Fügekraft";
        public const string RESULT_Lösekraft = "Lösekraft";
        public const string RESULT_MaxRandfaserDehnungProzent = "MaxRandfaserDehnung %";
        public const string RESULT_TorsionsKippmoment = "Torsions-Kippmoment";
        public const string RESULT_UmfangsdehnungProzent = "UmfangsDehnung %";
        public const string RESULT_UmfangsstauchungProzent = "UmfangsStauchung %";
        public const string RESULT_ZulässigeHinterschneidung = "zulässige Hinterschneidung";

        /// <summary>
        /// Both prefixes end with a dot, which is part of the constant text.
        /// </summary>
        public const string XPARAM_PREFIX_Außenteil = "Außenteil.";
        public const string XPARAM_PREFIX_Innenteil = "Innenteil.";

        #endregion

        #region domain json serializer settings

        /// <summary>
        /// Returns the same instance on every call. A caller that changes a setting on it changes
        /// serialization for every later user, including SnapProject.Clone.
        /// </summary>
        public static JsonSerializerSettings DomainJsonSerializerSettings
        {
            get { return domainJsonSerializerSettings; }
        }

        /// <summary>
        /// TypeNameHandling.Auto writes a "$type" entry wherever an object's runtime type differs
        /// from the declared member type. Without it, a member declared as an abstract base such as
        /// FederElementBase could not be read back as its concrete subclass.
        /// </summary>
        private static readonly JsonSerializerSettings domainJsonSerializerSettings =
            new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                TypeNameHandling = TypeNameHandling.Auto,
                ContractResolver = new PrivateSetterContractResolver(),
            };

        #endregion

        #region enums

        /// <summary>
        /// Newtonsoft writes enums as their integer values unless a string converter is configured,
        /// and the settings above configure none. These numbers therefore end up in serialized
        /// data, and renumbering a member makes stored data read back as a different member.
        /// </summary>
        public enum ETypeOfAuslenkung
        {
            FügenVerformbarerRasthaken = 10,
            FügenVerformbareRastaufnahme = 20,
            LösenVerformbarerRasthaken = 30
        }

        /// <summary>
        /// GetTypeOfSchnappverbindungAsReadableText and SnapProject.GetFederElementTitleText each
        /// have a case for all twelve members. A new member needs a case in both, or it gets null
        /// as its text.
        /// </summary>
        public enum ETypeOfFederElement
        {
            ZweiseitigeTorsionsfeder = 10,
            EinseitigeTorsionsfeder = 20,
            Biegefeder_gleichbleibendeQuerschnittsmaße = 30,
            Biegefeder_gleichbleibendeQuerschnittsgestalt_LineareHöhenabnahme = 32,
            KugelGeschlossen = 40,
            Biegefeder_gleichbleibendeQuerschnittsgestalt_LineareBreitenabnahme = 50,
            Biegefeder_gleichbleibendeQuerschnittsgestalt_MitGleichenAbsätzen = 60,
            Biegefeder_gleichbleibendeQuerschnittsmaße_90GradAbgewinkelt = 70,
            Biegefeder_gleichbleibendeQuerschnittsmaße_Gekrümmt = 80,
            Zylinderschnappverbindung_geschlitzt = 90,
            Zylinderschnappverbindung_geschlossen_RastelementAmInnenteil = 100,
            Zylinderschnappverbindung_geschlossen_RastelementAmAussenteil = 110
        }

        public enum ETypeOfParameterValue
        {
            Int = 10,
            Double = 20,
            String = 30
        }

        /// <summary>
        /// All eight members have a case in GetTypeOfQuerschnittAsReadableText.
        /// </summary>
        public enum ETypeOfQuerschnitt
        {
            Tf_Kreis = 10,
            Tf_RegelmäßigesSechseck = 30,
            GleichseitigesDreieck = 110,
            GleichschenkligesDreieck = 115,
            Halbkreis = 120,
            Bf_Kreissegment = 130,
            Rechteck = 140,
            Bf_Trapez = 150
        }

        public enum ETypeOfRastelement
        {
            Trapezraste = 10,
            Dreiecksraste = 20,
            Rasthaken = 30,
            Wulstraste = 40,
            ZylinderUndKugelraste = 50
        }

        public enum ETypeOfSnapGroup
        {
            TorsionsSchnappVerbindung = 10,
            BiegeSchnappVerbindung = 20,
            KugelSchnappVerbindung = 30,
            ZylinderSchnappVerbindung = 40
        }

        /// <summary>
        /// WerkstoffKombination.GetTypeOfWerkstoffKombination derives one of these from its two
        /// stored materials. SnapProject.Clone tests the result for GleicheKunststoffe.
        /// </summary>
        public enum ETypeOfWerkstoffKombination
        {
            KunststoffMetall = 10,
            GleicheKunststoffe = 20,
            UnterschiedlicheKunststoffe = 30
        }

        #endregion

        #region static methods

        /// <summary>
        /// Written as an extension on the nullable enum, so it can be called directly on a nullable
        /// variable. Null returns null early. Every member has a case, so otherwise null only comes
        /// back for an integer cast to the enum that matches no member, for example
        /// (ETypeOfQuerschnitt)20.
        /// </summary>
        public static string? GetTypeOfQuerschnittAsReadableText(this ETypeOfQuerschnitt? typeOfQuerschnitt)
        {
            if (!typeOfQuerschnitt.HasValue) return null;

            switch (typeOfQuerschnitt)
            {
                case ETypeOfQuerschnitt.Halbkreis:
                    return Resources.Halbkreis;
                case ETypeOfQuerschnitt.Tf_Kreis:
                    return Resources.Kreis;
                case ETypeOfQuerschnitt.Rechteck:
                    return Resources.Rechteck;
                case ETypeOfQuerschnitt.Tf_RegelmäßigesSechseck:
                    return Resources.regelmäßiges_Sechseck;
                case ETypeOfQuerschnitt.GleichseitigesDreieck:
                    return Resources.gleichseitiges_Dreieck;
                case ETypeOfQuerschnitt.GleichschenkligesDreieck:
                    return Resources.gleichschenkliges_Dreieck;
                case ETypeOfQuerschnitt.Bf_Kreissegment:
                    return Resources.Kreissegment;
                case ETypeOfQuerschnitt.Bf_Trapez:
                    return Resources.Trapez;
            }

            return null;
        }

        /// <summary>
        /// No HasValue check is needed here. A null nullable matches none of the cases, falls out
        /// of the switch and returns null, just as an integer value that matches no member does.
        /// </summary>
        public static string? GetTypeOfRastelementAsReadableText(this ETypeOfRastelement? typeOfRastelement)
        {
            switch (typeOfRastelement)
            {
                case ETypeOfRastelement.Dreiecksraste:
                    return Resources.Dreiecksraste;
                case ETypeOfRastelement.Wulstraste:
                    return Resources.Wulstraste;
                case ETypeOfRastelement.Rasthaken:
                    return Resources.Rasthaken;
                case ETypeOfRastelement.Trapezraste:
                    return Resources.Trapezraste;
                case ETypeOfRastelement.ZylinderUndKugelraste:
                    return Resources.Zylinder__bzw__Kugelraste;
            }

            return null;
        }

        /// <summary>
        /// Takes the non-nullable enum and maps all twelve members. The two torsion members and the
        /// slotted cylinder member use different resource entries than
        /// SnapProject.GetFederElementTitleText, so the two methods can show different wording for
        /// the same value.
        /// </summary>
        public static string? GetTypeOfSchnappverbindungAsReadableText(this ETypeOfFederElement typeOfFederElement)
        {
            switch (typeOfFederElement)
            {
                case ETypeOfFederElement.EinseitigeTorsionsfeder:
                    return Resources.einseitige_Torsionsfeder;
                case ETypeOfFederElement.ZweiseitigeTorsionsfeder:
                    return Resources.zweiseitige_Torsionsfeder;
                case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsmaße:
                    return Resources.Biegefeder__gleichbleibende_Querschnittsmaße_;
                case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsgestalt_LineareHöhenabnahme:
                    return Resources.Biegefeder__gleichbleibende_Querschnittsgestalt__linear_abnehmende_Höhe_;
                case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsgestalt_LineareBreitenabnahme:
                    return Resources.Biegefeder__gleichbleibende_Querschnittsgestalt__linear_abnehmende_Breite_;
                case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsmaße_90GradAbgewinkelt:
                    return Resources.Biegefeder__gleichbleibende_Querschnittsmaße_90Grad;
                case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsgestalt_MitGleichenAbsätzen:
                    return Resources.Biegefeder__gleichbleibende_Querschnittsgestalt_mit_gleich_langen__breiten_und_hohen_Absätzen_;
                case ETypeOfFederElement.Biegefeder_gleichbleibendeQuerschnittsmaße_Gekrümmt:
                    return Resources.Biegefeder__gleichbleibende_Querschnittsmaße__gekrümmt_;
                case ETypeOfFederElement.KugelGeschlossen:
                    return Resources.geschlossene_Kugelschnappverbindung;
                case ETypeOfFederElement.Zylinderschnappverbindung_geschlitzt:
                    return Resources.geschlitzte_Zylinderschnappverbindung;
                case ETypeOfFederElement.Zylinderschnappverbindung_geschlossen_RastelementAmInnenteil:
                    return Resources.geschlossene_Zylinderschnappverbindung__Rastelement_am_Innenteil_;
                case ETypeOfFederElement.Zylinderschnappverbindung_geschlossen_RastelementAmAussenteil:
                    return Resources.geschlossene_Zylinderschnappverbindung__Rastelement_am_Außenteil_;
                default:
                    return null;
            }
        }

        #endregion
    }
}
