// Stand-in piece for the maker's UserControlBase (Telvibex.Common.App.UI.Views): SetField for
// properties that views declare on themselves; the change notification itself is in
// UserControlBase.Gear.cs.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Telvibex.Common.App.UI.Views
{
    public partial class UserControlBase
    {
        protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;

            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}
