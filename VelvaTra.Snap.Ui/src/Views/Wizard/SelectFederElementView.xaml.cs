/*
 * Code-behind for the FederElement selection page; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace VelvaTra.Snap.Ui.Views.Wizard;

/// <summary>
///     Interaction logic for SelectFederElementView.xaml
/// </summary>
public partial class SelectFederElementView : UserControl
{
    public SelectFederElementView()
    {
        InitializeComponent();
    }
}
