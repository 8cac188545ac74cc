/*
 * Stand-in for the maker's user control base class (Telvibex.Common.Wpf.Applications): a plain
 * WPF user control. Code-only, so XAML controls can use it as their root.
 */
using System.Windows.Controls;

namespace Telvibex.Common.Wpf.Applications
{
    public partial class BaseUserControl : UserControl
    {
    }
}
