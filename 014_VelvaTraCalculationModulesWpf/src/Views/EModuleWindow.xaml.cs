/*
 * Hosts two buttons that open popups at the mouse position, and a close button; the popups close
 * on their own when a click lands outside them. Close raises Closing, so a handler that cancels it
 * turns closing into hiding.
 */
using Telvibex.Common.App.UI;
using System.Windows;
using Window = System.Windows.Window;

namespace VelvaTra.CalculationModules.Wpf.Views
{
    public partial class EModuleWindow : Window
    {
        public EModuleWindow()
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
