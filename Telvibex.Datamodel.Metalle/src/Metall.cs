/*
 * Holds a metal's German and English names with its property values, and looks up one property by
 * key, reading its value with German number formatting into a nullable double.
 */
using Telvibex.Datamodel.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvibex.Datamodel.Metalle
{
    /// <summary>
    /// Stoffdatenbank für Metalle
    /// </summary>
    public class Metall : ObjBase
    {
        string _bezeichnung;
        /// <summary>
        /// Bezeichnung des Metalls in de
        /// </summary>
        public string Bezeichnung
        {
            get { return _bezeichnung; }
            set { _bezeichnung = value; }
        }
        string _bezeichnungEn;
        /// <summary>
        /// Bezeichnung des Materials in en
        /// </summary>
        public string BezeichnungEn
        {
            get { return _bezeichnungEn; }
            set { _bezeichnungEn = value; }
        }
        /// <summary>
        /// Starts as an empty list, so a lookup on a new instance returns null; setting it to null
        /// makes the lookup fail into the catch.
        /// </summary>
        List<StoffEigenschaftsWert> _stoffeigenschaftsWerte = new List<StoffEigenschaftsWert>();
        /// <summary>
        /// Stoffeigenschaftswerte des Metalls
        /// </summary>
        public virtual List<StoffEigenschaftsWert> StoffeigenschaftsWerte
        {
            get { return _stoffeigenschaftsWerte; }
            set { _stoffeigenschaftsWerte = value; }
        }

        /// <summary>
        /// gibt einen Metallspezifischen Stoffeigenschaftswert anhand des in de hinterlegten Dezimaltrennerzeichens zurück (Key = nameStoffeigenschaft)
        /// </summary>
        /// <param name="nameStoffeigenschaft"></param>
        /// <returns></returns>
        public double? GetStoffeigenschaftswertVon_De(string nameStoffeigenschaft)
        {
            try
            {
                // SingleOrDefault throws when two entries share the key, so duplicates end in the
                // catch rather than picking one.
                var swerte = _stoffeigenschaftsWerte.SingleOrDefault(m =>
                    m.Eigenschaft.Key == nameStoffeigenschaft);
                if (swerte == null || swerte.WertVon == null) return null;
                // With de-DE the comma is the decimal separator: "7,85" gives 7.85.
                return Convert.ToDouble(swerte.WertVon, new System.Globalization.CultureInfo("de-DE"));
            }
            catch (Exception)
            {
                // Any failure, such as unreadable text, gives null, the same result as a missing
                // key.
                return null;
            }

        }
    }
}
