/*
 * Stand-in for the maker's value validation (Telvibex.Common.Wpf.Validation): range checks
 * written as an operator text, and the colored message shown for an invalid value.
 */
using System;
using System.Windows.Media;

namespace Telvibex.Common.Wpf.Validation
{
    public static partial class Validations
    {
        /// <summary>
        /// Checks a value against limits: "..." min ≤ v ≤ max, "&gt;" v &gt; min, "&lt;=" v ≤ max,
        /// "&gt;&amp;..." min &lt; v ≤ max. A missing value is invalid.
        /// </summary>
        public static bool IsValueValid(double? value, string operation, double? min, double? max = null)
        {
            if (value == null) return false;
            double v = value.Value;
            switch (operation)
            {
                case "...": return (min == null || v >= min) && (max == null || v <= max);
                case ">": return min == null || v > min;
                case "<=": return max == null || v <= max;
                case ">&...": return (min == null || v > min) && (max == null || v <= max);
                default: throw new ArgumentException("Unknown operation " + operation, nameof(operation));
            }
        }
    }

    /// <summary>A validation message with its foreground and background brush.</summary>
    public partial class ValidationColorInfo
    {
        public ValidationColorInfo(string text, Brush foreground, Brush background = null)
        {
            Text = text;
            Foreground = foreground;
            Background = background;
        }

        public string Text { get; }

        public Brush Foreground { get; }

        public Brush Background { get; }
    }
}
