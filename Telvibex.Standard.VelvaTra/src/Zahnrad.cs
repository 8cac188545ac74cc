/*
 * Models one gear of a pair: a context fixed at construction, plus a tooth count and a face width.
 * Each setter raises PropertyChanged with its own property name, even when the value is unchanged.
 */
namespace Telvibex.Standard.VelvaTra
{
    public class Zahnrad : DataModelBase
    {
        /// <summary>
        /// The context is stored readonly and cannot change after construction.
        /// </summary>
        public Zahnrad(PpdDefinitions.ETypeOfGetriebeKontext getriebKontext)
        {
            _getriebeKontext = getriebKontext;
        }

        public PpdDefinitions.ETypeOfGetriebeKontext GetriebeKontext => _getriebeKontext;

        /// <summary>
        ///     Konsistenzprüfung, ob für Verzahnungsrechnung alle notwendigen inputs ok.
        ///     Hier ist nur der Teil enthalten, der nichts mit Werkstoffen und ähnliches zu tun hat.
        /// </summary>
        public bool InputsOk_ZahnbreiteZaehnezahl => Zahnbreite != null && Zaehnezahl != null;

        public int? Zaehnezahl
        {
            get => _zaehnezahl;
            set
            {
                _zaehnezahl = value;
                NotifyPropertyChanged(m => Zaehnezahl);
            }
        }

        public double? Zahnbreite
        {
            get => _zahnbreite;
            set
            {
                _zahnbreite = value;
                NotifyPropertyChanged(m => Zahnbreite);
            }
        }

        private readonly PpdDefinitions.ETypeOfGetriebeKontext _getriebeKontext;
        private int? _zaehnezahl;
        private double? _zahnbreite;
    }
}
