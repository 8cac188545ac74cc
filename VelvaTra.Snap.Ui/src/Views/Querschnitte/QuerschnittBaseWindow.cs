/*
 * Base window for the cross-section dialogs. Enter or the accept command closes it with
 * DialogResult true, and Escape closes it with false. Once loaded, the window loses its system
 * menu.
 */
using System.Windows;
using System.Windows.Input;
using Telvibex.Common.App.UI;
using Telvibex.Common.Wpf.Helper;
using Telvibex.MVVM;

namespace VelvaTra.Snap.Ui.Views.Querschnitte;

public class QuerschnittBaseWindow : Window
{
    private const int GWL_STYLE = -16;
    private const int WS_SYSMENU = 0x80000;

    private ICommand _cmdAccept;

    public QuerschnittBaseWindow()
    {
        UiHelper.MergeWithMainWindowResourceDictionary(Resources);
        // PreviewKeyDown reaches the window before the focused child, so Enter accepts from any
        // input field.
        PreviewKeyDown += HandleEsc;
        Loaded += (sender, args) =>
        {
            System.IntPtr windowHandle = new System.Windows.Interop.WindowInteropHelper(this).Handle;

            var style = WindowsHelper.GetWindowLong(windowHandle, GWL_STYLE);
            // Clearing only the WS_SYSMENU bit removes the title-bar menu and close button; the
            // window handle exists only after loading.
            style &= ~WS_SYSMENU;
            WindowsHelper.SetWindowLong(windowHandle, GWL_STYLE, style);
        };
    }

    public ICommand CmdAccept => _cmdAccept ??= new RelayCommand(CmdAccept_Execute);

    private void CmdAccept_Execute(object obj)
    {
        DialogResult = true;
        Close();
    }

    private void HandleEsc(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Escape)
        {
            DialogResult = false;
            Close();
        }
        else if (e.Key == Key.Return)
        {
            DialogResult = true;
            Close();
        }
    }
}
