/*
 * Stand-in for the maker's shared language resources (Telvibex.Common.Language.Properties):
 * the common user interface texts the program uses, in German.
 */
namespace Telvibex.Common.Language.Properties
{
    public partial class Resources
    {
        public static string _Kopie_ => "(Kopie)";
        public static string aktuell_keine_Vorschau_möglich => "Aktuell ist keine Vorschau möglich.";
        public static string Datenbank => "Datenbank";
        public static string DemoVersion => "Demoversion";
        public static string Es_sind_nur_Werte_im_Bereich_von__0_____1____2___zulässig => "Es sind nur Werte im Bereich von {0}...{1} [{2}] zulässig.";
        public static string Hinweis => "Hinweis";
        public static string Kopie_speichern_unter => "Kopie speichern unter";
        public static string Kunststoff => "Kunststoff";
        public static string Metall => "Metall";
        public static string Neues_Projekt_erstellen => "Neues Projekt erstellen";
        public static string NeuesProjekt => "Neues Projekt";
        public static string Nicht_gespeicherte_Daten_gehen_verloren___ => "Nicht gespeicherte Daten gehen verloren!";
        public static string Speichern_unter => "Speichern unter";
        public static string Verwendung_von_Daten_aus_der_software_internen_Datenbank => "Verwendung von Daten aus der software-internen Datenbank";
        public static string Verwendung_von_Daten_aus_eigener_Datei => "Verwendung von Daten aus eigener Datei";
        public static string Vorschau => "Vorschau";
        public static string Werkstoff_Datei => "Werkstoff-Datei";
    }
}
