/*
 * A window with two buttons that each open a popup at the mouse pointer, plus a close button.
 * Close goes through the normal Closing event, so an owner that cancels it keeps the window hidden
 * for reuse.
 */
using Telvibex.Common.App.UI;
using System.Windows;
using Window = System.Windows.Window;

namespace VelvaTra.CalculationModules.Wpf.Views
{
    public partial class ZulässigeDehnungWindow : Window
    {
        public ZulässigeDehnungWindow()
        {
            InitializeComponent();
            UiHelper.MergeWithMainWindowResourceDictionary(Application.Current.Resources);
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void PopupLastVerhältnis_Click(object sender, RoutedEventArgs e)
        {
            PopupLastVerhältnis.IsOpen = true;
        }

        private void PopupLastZeitVerhältnis_Click(object sender, RoutedEventArgs e)
        {
            PopupLastZeitVerhältnis.IsOpen = true;
        }
    }
}
