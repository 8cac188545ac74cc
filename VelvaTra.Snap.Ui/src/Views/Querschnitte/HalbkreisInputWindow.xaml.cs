/*
 * Halbkreis cross-section dialog; accepting, key handling and title-bar changes come from
 * QuerschnittBaseWindow.
 */
namespace VelvaTra.Snap.Ui.Views.Querschnitte;

/// <summary>
///     Interaction logic for HalbkreisInputWindow.xaml
/// </summary>
public partial class HalbkreisInputWindow : QuerschnittBaseWindow
{
    public HalbkreisInputWindow()
    {
        InitializeComponent();
    }
}
