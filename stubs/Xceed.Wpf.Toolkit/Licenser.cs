/*
 * Stand-in for the Xceed toolkit's licence registration: stores the key the program sets; the
 * stand-in controls need none.
 */
namespace Xceed.Wpf.Toolkit
{
    public static partial class Licenser
    {
        public static string LicenseKey { get; set; }
    }
}
