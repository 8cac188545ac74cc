/*
 * Stand-in for the maker's UI helper (Telvibex.Common.App.UI.UiHelper): merges the program's
 * shared resources (brushes, label and border styles, converters that the views name) into a
 * window's or control's resource dictionary.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Telvibex.Common.App.UI
{
    public static partial class UiHelper
    {
        private static ResourceDictionary _mainResources;

        /// <summary>The shared resources of the main window (created once).</summary>
        public static ResourceDictionary MainWindowResourceDictionary => _mainResources ??= CreateMainResources();

        /// <summary>Adds the shared resources to the given dictionary (once).</summary>
        public static void MergeWithMainWindowResourceDictionary(ResourceDictionary resources)
        {
            if (resources == null) return;
            var shared = MainWindowResourceDictionary;
            if (ReferenceEquals(resources, shared) || resources.MergedDictionaries.Contains(shared)) return;
            resources.MergedDictionaries.Add(shared);
        }

        private static ResourceDictionary CreateMainResources()
        {
            var brushBlueDark = Frozen(new SolidColorBrush(Color.FromRgb(0x1F, 0x3A, 0x5F)));
            var brushDarkGreen = Frozen(new SolidColorBrush(Colors.DarkGreen));
            var brushOrange = Frozen(new SolidColorBrush(Colors.Orange));
            var resources = new ResourceDictionary
            {
                ["BrushBlueDark"] = brushBlueDark,
                ["BrushDarkGreen"] = brushDarkGreen,
                ["BrushOrange"] = brushOrange,
                ["BooleanToVisibility"] = new BooleanToVisibilityConverter(),
                ["Lbl_12_Bold_TextStyle"] = LabelStyle(12, null),
                ["Lbl_12_Bold_RedTextStyle"] = LabelStyle(12, Brushes.Red),
                ["Lbl_25_DarkGreen_TextStyle"] = LabelStyle(25, brushDarkGreen),
            };
            var border = new Style(typeof(Border));
            border.Setters.Add(new Setter(Border.BorderBrushProperty, brushOrange));
            border.Setters.Add(new Setter(Border.BorderThicknessProperty, new Thickness(1)));
            border.Setters.Add(new Setter(Border.CornerRadiusProperty, new CornerRadius(3)));
            border.Setters.Add(new Setter(Border.PaddingProperty, new Thickness(4)));
            border.Setters.Add(new Setter(FrameworkElement.MarginProperty, new Thickness(0, 2, 0, 2)));
            resources["Brd_OrangeGroupBoxItems_BorderStyle"] = border;
            return resources;
        }

        private static Style LabelStyle(double fontSize, Brush foreground)
        {
            var style = new Style(typeof(Label));
            style.Setters.Add(new Setter(Control.FontSizeProperty, fontSize));
            style.Setters.Add(new Setter(Control.FontWeightProperty, FontWeights.Bold));
            if (foreground != null) style.Setters.Add(new Setter(Control.ForegroundProperty, foreground));
            return style;
        }

        private static Brush Frozen(SolidColorBrush brush)
        {
            brush.Freeze();
            return brush;
        }
    }
}
