/*
 * Code-behind for the Rastelement selection view; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace VelvaTra.Snap.Ui.Views.Rastelemente;

/// <summary>
///     Interaction logic for SelectRastElementeView.xaml
/// </summary>
public partial class SelectRastElementeView : UserControl
{
    public SelectRastElementeView()
    {
        InitializeComponent();
    }
}
