/*
 * Stand-in for the maker's busy indicator (Telvibex.Common.Wpf.Applications): a small window over
 * the main window saying that the program is busy, in the set language, until it is closed.
 */
using System.Windows;
using System.Windows.Controls;

namespace Telvibex.Common.Wpf.Applications
{
    public partial class BusyIndicator
    {
        private readonly Window _window;

        private BusyIndicator(Window window)
        {
            _window = window;
        }

        /// <summary>Language of the text ("de-DE", "en-US"); German unless it starts with "en".</summary>
        public static string Language { get; set; }

        public static BusyIndicator Start()
        {
            Window owner = Application.Current?.MainWindow;
            var window = new Window
            {
                Content = new TextBlock { Text = Language != null && Language.StartsWith("en") ? "Please wait..." : "Bitte warten...", Margin = new Thickness(24) },
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStyle = WindowStyle.ToolWindow,
                ResizeMode = ResizeMode.NoResize,
                ShowInTaskbar = false,
                Topmost = true,
                WindowStartupLocation = owner != null && owner.IsLoaded ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen
            };
            if (owner != null && owner.IsLoaded)
                window.Owner = owner;
            window.Show();
            return new BusyIndicator(window);
        }

        public void Close()
        {
            _window.Close();
        }
    }
}
