/*
 * Stand-in for the maker's ValidationColorInfo (Telvibex.Common.Wpf.Validation): a message with
 * its foreground brush only, the background left unset.
 */
using System.Windows.Media;

namespace Telvibex.Common.Wpf.Validation
{
    public partial class ValidationColorInfo
    {
        public ValidationColorInfo(string text, Brush foreground) : this(text, foreground, null)
        {
        }
    }
}
