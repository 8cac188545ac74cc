/*
 * Input dialog for a GleichseitigesDreieck cross-section; accepting, Esc/Enter handling and
 * title-bar changes come from QuerschnittBaseWindow.
 */
namespace VelvaTra.Snap.Ui.Views.Querschnitte;

/// <summary>
///     Interaction logic for GleichseitigesDreieckInputWindow.xaml
/// </summary>
public partial class GleichseitigesDreieckInputWindow : QuerschnittBaseWindow
{
    public GleichseitigesDreieckInputWindow()
    {
        InitializeComponent();
    }
}
