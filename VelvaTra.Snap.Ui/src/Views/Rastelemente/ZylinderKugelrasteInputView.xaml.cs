/*
 * Code-behind for the ZylinderKugelraste input view; it does nothing beyond loading its XAML
 * layout.
 */
using System.Windows.Controls;

namespace VelvaTra.Snap.Ui.Views.Rastelemente;

/// <summary>
///     Interaction logic for ZylinderKugelrasteInputView.xaml
/// </summary>
public partial class ZylinderKugelrasteInputView : UserControl
{
    public ZylinderKugelrasteInputView()
    {
        InitializeComponent();
    }
}
