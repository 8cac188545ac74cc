/*
 * Stand-in for the maker's UI helper (Telvibex.Common.App.UI.UiHelper): merges the program's
 * shared resources (the brush that the views name) into a window's or control's resource
 * dictionary.
 */
using System.Windows;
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
            return new ResourceDictionary
            {
                ["BrushBlueDark"] = Frozen(new SolidColorBrush(Color.FromRgb(0x1F, 0x3A, 0x5F))),
            };
        }

        private static Brush Frozen(SolidColorBrush brush)
        {
            brush.Freeze();
            return brush;
        }
    }
}
