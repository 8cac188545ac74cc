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
            if (IsEnabled == false) return;

            var value1 = string.Empty;
            var value2 = string.Empty;
            var bodyAsLocale = true;

            if (propertyName == "E0ModulIsotroperWerkstoff" ||
                propertyName == "E0ModulAchsrichtung" ||
                propertyName == "E0ModulUmfangsrichtung")
            {
                value1 = Language.Properties.Resources.des_E0_Moduls;
                value2 = Language.Properties.Resources.Sekantenmodul_und_Querkontraktionszahl;
            }
            else if (propertyName == "BruchStreckgrenzDehnung")
            {
                value1 = Language.Properties.Resources.der_Bruch__Streckgrenzdehnung;
                value2 = Language.Properties.Resources.zulässige_Dehnung__Sekantenmodul_und_Querkontraktionszahl;
            }
            else if (propertyName == "ZulässigeDehnung")
            {
                value1 = Language.Properties.Resources.der_zulässigen_Dehnung;
                value2 = Language.Properties.Resources.Sekantenmodul_und_Querkontraktionszahl;
            }
            else if (propertyName == "DeformationsType")
            {
                value1 = Language.Properties.Resources.der_Deformationscharakteristik;
                value2 = Language.Properties.Resources.zulässige_Dehnung__Sekantenmodul_und_Querkontraktionszahl;
            }
            else if (propertyName == "WärmeformbeständigkeitsTemperaturHDTA")
            {
                value1 = Language.Properties.Resources.der_Wärmeformbeständigkeitstemperatur;
                value2 = Language.Properties.Resources.Sekantenmodul_und_Querkontraktionszahl;
            }
            else if (propertyName == "SekantenModulZug")
            {
                value1 = Language.Properties.Resources.des_Sekanten_E_Moduls;
                value2 = Language.Properties.Resources.Querkontraktions_Zahl;
            }
            else if (propertyName == "GetAnwendungsBzwFlüssigkeitTemperatur")
            {
                value1 = Language.Properties.Resources.der_Anwendungstemperatur;
                value2 = Language.Properties.Resources.Sekantenmodul_und_Querkontraktionszahl;
            }
            else if (propertyName == "SchweißKlebeKonstruktion")
            {
                bodyAsLocale = false;

                value1 = Language.Properties.Resources.zur_Konstruktionsart;
                value2 = Language.Properties.Resources.zulässige_Dehnung;
            }

            if (string.IsNullOrWhiteSpace(value1) == false)
            {
                if (bodyAsLocale == true)
                    InsertOrUpdateNote(DateTime.Now, string.Format(Language.Properties.Resources.Der_Wert__input__hat_sich_geändert__Prüfen_Korrigieren_Sie_ggf__Ihre_Eingabe_n__bezüglich___dep___, value1, value2), true);
                else
                    InsertOrUpdateNote(DateTime.Now, string.Format(Language.Properties.Resources.Ihre_Entscheidung__input__hat_sich_geändert__Prüfen_Korrigieren_Sie_ggf__Ihre_Eingabe_n__bezüglich___dep___, value1, value2), true);

                var notes = Notes.OrderBy(m => m.Key).Select(m => $"{m.Key:HH:mm:ss}: {m.Value}").ToList();
                OnHinweise?.Invoke(notes);
            }
        }
    }
}
