/*
 * Stand-in piece for the maker's window base class (Telvibex.Common.Wpf.WindowBase): assigning a
 * window property's field with change notification.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Telvibex.Common.Wpf
{
    public partial class WindowBase
    {
        protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}
