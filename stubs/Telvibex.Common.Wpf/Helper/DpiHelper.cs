/*
 * Stand-in for the maker's DPI helper (Telvibex.Common.Wpf.Helper): the screen resolution in dots
 * per inch as WPF sees it.
 */
using System.Windows;
using System.Windows.Media;

namespace Telvibex.Common.Wpf.Helper
{
    public static partial class DpiHelper
    {
        /// <summary>Horizontal and vertical DPI of the main window's screen (96 when unknown).</summary>
        public static (double dpiX, double dpiY) GetDpi()
        {
            var window = Application.Current?.MainWindow;
            if (window == null) return (96.0, 96.0);
            var dpi = VisualTreeHelper.GetDpi(window);
            return (dpi.PixelsPerInchX, dpi.PixelsPerInchY);
        }
    }
}
