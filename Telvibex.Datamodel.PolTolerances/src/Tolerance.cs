/*
 * Describes one tolerance value for a given group, size range, standard and tolerance context, and
 * tests whether a measurement lies inside that size range. IsInMaszBereich reads its bounds only
 * from MaszBereich.Designation, so MaszBereich must be set before the method is called.
 */
using Telvibex.Datamodel.Common;
using System;
using System.Text.RegularExpressions;

namespace Telvibex.Datamodel.PolTolerances
{
    public class Tolerance : ObjBase
    {
        #region Aufzählungen
        public enum EMaszKontext
        {
            werkzeugebunden = 1,
            nichtWerkzeuggebunden = 2
        }
        public enum EToleranzKontext
        {
            GroessenMasz = 1,
            PositionsToleranz = 2,
            Profilform = 3
        }
        public enum ENorm
        {
            DIN16742 = 0,
            ISO20457 = 1,
        }
        #endregion

        #region Öffentliche Eigenschaften
        public GroupOfTolerance GroupOfTolerance { get; set; }
        public MaszBereich MaszBereich { get; set; }
        public EMaszKontext? MaszKontext { get; set; }
        /// <summary>
        /// If this is never set, it holds DIN16742, because that is the member with value 0.
        /// </summary>
        public ENorm Norm { get; set; }
        public EToleranzKontext ToleranceContext { get; set; }
        public double Wert { get; set; }
        #endregion

        #region Öffentliche Methoden
        public bool? IsInMaszBereich(double masz)
        {
            // Splits the range text into tokens: runs of one or two bound symbols, runs of digits,
            // and three-dot separators.
            Regex regex = new Regex(@"([>≥<≤]{1,2})|([0-9]{1,})|([.]{3})|([>≥<≤]{1,2})|([0-9]{1,})");
            // Replacing " bis " with "..." makes a worded range give the same tokens as a dotted
            // one. A null MaszBereich throws here.
            var matches = regex.Matches(MaszBereich.Designation.Replace(" bis ", "..."));
            // Five tokens mean symbol, number, separator, symbol, number. For example, "> 6 bis ≤
            // 10" gives ">", "6", "...", "≤", "10" and tests 6 < masz ≤ 10.
            if(matches.Count == 5)
            {
                var lowerBound = Convert.ToDouble(matches[1].Value);
                var upperBound = Convert.ToDouble(matches[4].Value);
                if (matches[0].Value == "≥" && matches[3].Value == "≤")
                    return masz >= lowerBound && masz <= upperBound;
                else if (matches[0].Value == ">" && matches[3].Value == "≤")
                    return masz > lowerBound && masz <= upperBound;
                else if (matches[0].Value == "≥" && matches[3].Value == "<")
                    return masz >= lowerBound && masz < upperBound;
                else if (matches[0].Value == ">" && matches[3].Value == "<")
                    return masz > lowerBound && masz < upperBound;
            }
            else if(matches.Count == 2)
            {
                // Two tokens mean a single bound, so "≤ 3" tests masz ≤ 3.
                var bound = Convert.ToDouble(matches[1].Value);

                if (matches[0].Value == "≤")
                    return masz <= bound;
                else if (matches[0].Value == "<")
                    return masz < bound;
                else if (matches[0].Value == "≥")
                    return masz >= bound;
                else if (matches[0].Value == ">")
                    return masz > bound;
            }
            // Any other token count or symbol pairing gives null. For example, "2.5" splits into
            // two digit runs, and a two-symbol run such as ">≥" matches no branch.
            return null;
        }
        #endregion
    }
}
