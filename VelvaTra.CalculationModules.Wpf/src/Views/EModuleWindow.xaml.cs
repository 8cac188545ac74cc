/*
 * Hosts two buttons that open popups at the mouse position, and a close button; the popups close
 * on their own when a click lands outside them. Close raises Closing, so a handler that cancels it
 * turns closing into hiding.
 */
using Telvibex.Common.App.UI;
using System.Windows;
using System.Windows.Controls;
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

        /// <summary>
        /// Hands a typed numerator or denominator to the popup's ratio view; its result is bound
        /// to the ratio input of the view model. Text that is no number counts as missing.
        /// </summary>
        private void VerhältnisEingabe_TextChanged(object sender, TextChangedEventArgs e)
        {
            var view = sender == VerhältnisCalcLastZähler || sender == VerhältnisCalcLastNenner ? VerhältnisCalcLast : VerhältnisCalcLastZeit;
            double? wert = double.TryParse(((TextBox)sender).Text, out var w) ? w : null;
            if (sender == VerhältnisCalcLastZähler || sender == VerhältnisCalcLastZeitZähler)
            {
                view.Zähler = wert;
            }
            else
            {
                view.Nenner = wert;
            }
        }
    }
}
