/*
 * Input dialog for a GleichschenkligesDreieck cross-section; accepting, Esc/Enter handling and
 * title-bar changes come from QuerschnittBaseWindow.
 */
namespace VelvaTra.Snap.Ui.Views.Querschnitte;

/// <summary>
///     Interaction logic for GleichschenkligesDreieckInputWindow.xaml
/// </summary>
public partial class GleichschenkligesDreieckInputWindow : QuerschnittBaseWindow
{
    public GleichschenkligesDreieckInputWindow()
    {
        InitializeComponent();
    }
}
