/*
 * Stand-in for the maker's user control base (Telvibex.Common.App.UI.Views.UserControlBase): a
 * user control with the program's shared resources merged in. Code-only, so XAML views can use it
 * as their root.
 */
using System.Windows.Controls;

namespace Telvibex.Common.App.UI.Views
{
    public partial class UserControlBase : UserControl
    {
        public UserControlBase()
        {
            UiHelper.MergeWithMainWindowResourceDictionary(Resources);
        }
    }
}
