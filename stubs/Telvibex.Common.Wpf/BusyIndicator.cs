/*
 * Stand-in for the maker's busy indicator (Telvibex.Common.Wpf.BusyIndicator): a small window
 * with a waiting text and a running progress bar, shown over the main window while a long task
 * runs, in the language set at start.
 */
using System.Windows;
using System.Windows.Controls;

namespace Telvibex.Common.Wpf
{
    public partial class BusyIndicator : Window
    {
        /// <summary>Language of the waiting text ("de-DE", "en-US", ...).</summary>
        public static string Language { get; set; }

        private BusyIndicator()
        {
            WindowStyle = WindowStyle.ToolWindow;
            ResizeMode = ResizeMode.NoResize;
            SizeToContent = SizeToContent.WidthAndHeight;
            ShowInTaskbar = false;
            Topmost = true;
            var owner = Application.Current?.MainWindow;
            if (owner != null && owner.IsVisible)
            {
                Owner = owner;
                WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            var panel = new StackPanel { Margin = new Thickness(16) };
            bool german = Language == null || Language.StartsWith("de", System.StringComparison.OrdinalIgnoreCase);
            panel.Children.Add(new TextBlock { Text = german ? "Bitte warten ..." : "Please wait ...", Margin = new Thickness(0, 0, 0, 8) });
            panel.Children.Add(new ProgressBar { IsIndeterminate = true, Width = 220, Height = 14 });
            Content = panel;
        }

        /// <summary>Shows a new busy indicator and returns it; Close removes it.</summary>
        public static BusyIndicator Start()
        {
            var indicator = new BusyIndicator();
            indicator.Show();
            return indicator;
        }
    }
}
