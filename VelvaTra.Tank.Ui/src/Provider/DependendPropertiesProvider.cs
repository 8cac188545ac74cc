/*
 * Turns changes to specific input properties into localized notes that warn the user to recheck
 * dependent inputs. Each recognized property name selects a text for what changed and a text for
 * what depends on it. The texts are formatted into one of two message templates and stored through
 * the base class's note store. The full, time-sorted note list is then published to OnHinweise
 * listeners.
 */
using Telvibex.Common;
using Telvibex.EventLogging;
using System;
using System.Linq;

namespace VelvaTra.Tank.Ui.Provider
{
    public class DependendPropertiesProvider : Telvibex.Common.Provider.DependendPropertiesProviderBase
    {
        public override void PropertyChanged(object sender, string propertyName)
        {
            // When the base provider is disabled, changes produce no notes at all.
            if (IsEnabled == false) return;

            var inputText = string.Empty;
            var dependentText = string.Empty;
            // Chooses the message template. Only SchweißKlebeKonstruktion switches to the second
            // template, which phrases the change as a decision rather than a value.
            var bodyAsLocale = true;

            // The three E0 modulus property names share one message, so a change to any of them
            // produces the same text.
            if (propertyName == "E0ModulIsotroperWerkstoff" ||
                propertyName == "E0ModulAchsrichtung" ||
                propertyName == "E0ModulUmfangsrichtung")
            {
                inputText = Language.Properties.Resources.des_E0_Moduls;
                dependentText = Language.Properties.Resources.Sekantenmodul_und_Querkontraktionszahl;
            }
            else if (propertyName == "BruchStreckgrenzDehnung")
            {
                inputText = Language.Properties.Resources.der_Bruch__Streckgrenzdehnung;
                dependentText = Language.Properties.Resources.zulässige_Dehnung__Sekantenmodul_und_Querkontraktionszahl;
            }
            else if (propertyName == "ZulässigeDehnung")
            {
                inputText = Language.Properties.Resources.der_zulässigen_Dehnung;
                dependentText = Language.Properties.Resources.Sekantenmodul_und_Querkontraktionszahl;
            }
            else if (propertyName == "DeformationsType")
            {
                inputText = Language.Properties.Resources.der_Deformationscharakteristik;
                dependentText = Language.Properties.Resources.zulässige_Dehnung__Sekantenmodul_und_Querkontraktionszahl;
            }
            else if (propertyName == "WärmeformbeständigkeitsTemperaturHDTA")
            {
                inputText = Language.Properties.Resources.der_Wärmeformbeständigkeitstemperatur;
                dependentText = Language.Properties.Resources.Sekantenmodul_und_Querkontraktionszahl;
            }
            else if (propertyName == "SekantenModulZug")
            {
                inputText = Language.Properties.Resources.des_Sekanten_E_Moduls;
                dependentText = Language.Properties.Resources.Querkontraktions_Zahl;
            }
            else if (propertyName == "GetAnwendungsBzwFlüssigkeitTemperatur")
            {
                inputText = Language.Properties.Resources.der_Anwendungstemperatur;
                dependentText = Language.Properties.Resources.Sekantenmodul_und_Querkontraktionszahl;
            }
            else if (propertyName == "SchweißKlebeKonstruktion")
            {
                bodyAsLocale = false;

                inputText = Language.Properties.Resources.zur_Konstruktionsart;
                dependentText = Language.Properties.Resources.zulässige_Dehnung;
            }

            // Unrecognized property names leave inputText empty, so nothing is inserted or
            // published for them.
            if (string.IsNullOrWhiteSpace(inputText) == false)
            {
                // Both templates receive inputText and dependentText as their two format
                // arguments. The note is stored under the current time.
                if (bodyAsLocale == true)
                    InsertOrUpdateNote(DateTime.Now, string.Format(Language.Properties.Resources.Der_Wert__input__hat_sich_geändert__Prüfen_Korrigieren_Sie_ggf__Ihre_Eingabe_n__bezüglich___dep___, inputText, dependentText), true);
                else
                    InsertOrUpdateNote(DateTime.Now, string.Format(Language.Properties.Resources.Ihre_Entscheidung__input__hat_sich_geändert__Prüfen_Korrigieren_Sie_ggf__Ihre_Eingabe_n__bezüglich___dep___, inputText, dependentText), true);

                // Notes are ordered by their timestamp key, and only hours, minutes and seconds
                // are shown. For example, a note stored at 14:05:09 becomes "14:05:09: " followed
                // by its text. Listeners always receive the full list, not just the new note.
                var notes = Notes.OrderBy(m => m.Key).Select(m => $"{m.Key:HH:mm:ss}: {m.Value}").ToList();
                OnHinweise?.Invoke(notes);
            }
        }
    }
}
