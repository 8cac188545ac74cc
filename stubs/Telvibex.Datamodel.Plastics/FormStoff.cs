// Stand-in for Telvibex.Datamodel.Plastics.FormStoff (maker's data model): a moulding compound,
// i.e. a polymer with its fillers, its property values, processing values and (in memory only)
// application values. Its complete short designation per ISO 1043 is the polymer's short name
// followed by each filler with its share, e.g. "PA66-GF30".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Telvibex.Datamodel.Common;

namespace Telvibex.Datamodel.Plastics
{
    public partial class FormStoff : ObjBase
    {
        private static readonly CultureInfo _cultureInfoDe = new CultureInfo("de-DE");

        public virtual Polymer Polymer { get; set; }

        public virtual Norm Norm { get; set; }

        public virtual List<StoffEigenschaftsWert> StoffeigenschaftsWerte { get; set; } = new List<StoffEigenschaftsWert>();

        public virtual List<VerarbeitungsEigenschaftsWert> VerarbeitungsEigenschaftsWerte { get; set; } = new List<VerarbeitungsEigenschaftsWert>();

        public virtual List<ZusatzStoffAnteil> ZusatzStoffAnteile { get; set; } = new List<ZusatzStoffAnteil>();

        public List<AnwendungsEigenschaftsWert> AnwendungsEigenschaftsWerte { get; set; } = new List<AnwendungsEigenschaftsWert>();

        /// <summary>
        /// The German complete short designation (read-only, so not stored).
        /// </summary>
        public string KurzzeichenKomplettProperty
        {
            get { return KurzzeichenKomplett("de"); }
        }

        /// <summary>
        /// Polymer short name in the language ("en" takes KuerzelEn where given), then "-" and each
        /// filler's short name with its share: "PA66-GF30", "POM-GF25-MD10".
        /// </summary>
        public string KurzzeichenKomplett(string lang)
        {
            var kuerzel = lang != null && lang.StartsWith("en", StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(Polymer?.KuerzelEn)
                ? Polymer.KuerzelEn
                : Polymer?.Kuerzel;
            foreach (var anteil in ZusatzStoffAnteile ?? new List<ZusatzStoffAnteil>())
            {
                kuerzel += "-" + anteil.FormmasseZusatzStoff?.Kuerzel + (anteil.Anteil.HasValue ? anteil.Anteil.Value.ToString(CultureInfo.InvariantCulture) : "");
            }
            return kuerzel;
        }

        public string GetKurzzeichenKomplett(string lang)
        {
            return KurzzeichenKomplett(lang);
        }

        /// <summary>
        /// Value of the property with this key, read with the German decimal comma; null when the
        /// key is missing or the text is no number.
        /// </summary>
        public double? GetStoffeigenschaftswertVon_De(string nameStoffeigenschaft)
        {
            try
            {
                var swert = StoffeigenschaftsWerte.SingleOrDefault(m => m.Eigenschaft.Key == nameStoffeigenschaft);
                if (swert == null) return null;
                return Convert.ToDouble(swert.WertVon, _cultureInfoDe);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The application value of this name read as the enum member of its text; a compound from
        /// the database, whose application values are not stored, gives its property value of the
        /// same name. Throws when both are missing or the text names no member.
        /// </summary>
        public T GetAnwendungseigenschaftswertVon<T>(string nameAnwendungsEigenschaft) where T : struct, Enum
        {
            var wert = AnwendungsEigenschaftsWerte.FirstOrDefault(m => m.Eigenschaft == nameAnwendungsEigenschaft)?.WertVon
                ?? StoffeigenschaftsWerte.First(m => m.Eigenschaft.Key == nameAnwendungsEigenschaft).WertVon;
            return Enum.Parse<T>(wert);
        }
    }
}
