/*
 * Stand-in for the maker's user control base (Telvibex.Common.App.UI.Views.UserControlBase): change
 * notification of the control's own properties, which bindings to the control read again.
 */
using System.ComponentModel;

namespace Telvibex.Common.App.UI.Views
{
    public partial class UserControlBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
