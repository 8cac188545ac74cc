/*
 * Stand-in for the maker's window base class (Telvibex.Common.Wpf.WindowBase): a plain WPF
 * window that notifies changes of its plain properties. Code-only, so XAML windows can use it as
 * their root.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Telvibex.Common.Wpf
{
    public partial class WindowBase : Window, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
