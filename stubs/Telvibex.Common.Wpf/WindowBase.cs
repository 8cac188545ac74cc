/*
 * Stand-in for the maker's window base class (Telvibex.Common.Wpf.WindowBase): a plain WPF
 * window that closes on Escape. Code-only, so XAML windows can use it as their root.
 */
using System.Windows;
using System.Windows.Input;

namespace Telvibex.Common.Wpf
{
    public partial class WindowBase : Window
    {
        public WindowBase()
        {
            ShowInTaskbar = false;
            PreviewKeyDown += (sender, e) =>
            {
                if (e.Key == Key.Escape && !e.Handled)
                {
                    e.Handled = true;
                    Close();
                }
            };
        }
    }
}
