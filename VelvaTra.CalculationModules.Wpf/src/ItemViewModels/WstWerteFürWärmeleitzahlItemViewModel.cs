/*
 * Wraps a thermal-conductivity material record for binding and returns its name and abbreviation
 * in German or English according to the main window's language tag, which is read again on every
 * get.
 */
using System;
using System.Windows;
using Telvibex.MVVM;
using Telvibex.Standard.VelvaTra;

namespace VelvaTra.CalculationModules.Wpf.ItemViewModels
{
    public class WstWerteFürWärmeleitzahlItemViewModel : BaseViewmodel
    {
        private WerkstoffWerteFürWärmeleitzahl _werkstoffWerteFürWärmeleitzahl;
        public string Bezeichnung
        {
            get
            {
                // Any tag starting with "de", such as "de-DE" or "de-AT", selects the German text;
                // every other tag falls back to the English fields.
                if (Application.Current.MainWindow.Language.IetfLanguageTag.StartsWith("de"))
                    return _werkstoffWerteFürWärmeleitzahl.Bezeichnung;
                else
                    return _werkstoffWerteFürWärmeleitzahl.Bezeichnung_en;
            }
        }
        public string Kuerzel
        {
            get
            {
                if (Application.Current.MainWindow.Language.IetfLanguageTag.StartsWith("de"))
                    return _werkstoffWerteFürWärmeleitzahl.Kuerzel;
                else
                    return _werkstoffWerteFürWärmeleitzahl.Kuerzel_en;
            }
        }

        /// <summary>
        /// Gets or sets the Werkstoff wärmeleitzahl werte für wärmeleitzahl.
        /// </summary>
        /// <value>The Werkstoff wärmeleitzahl werte für wärmeleitzahl.</value>
        public WerkstoffWerteFürWärmeleitzahl WerkstoffWerteFürWärmeleitzahl
        {
            get { return _werkstoffWerteFürWärmeleitzahl; }
            // Replaces the wrapped record; the two text properties read it on each access.
            set => SetField(ref _werkstoffWerteFürWärmeleitzahl, value);
        }

        public WstWerteFürWärmeleitzahlItemViewModel() { }
    }
}
