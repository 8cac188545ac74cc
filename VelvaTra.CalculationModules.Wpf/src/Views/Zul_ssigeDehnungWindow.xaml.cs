/*
 * A window with two buttons that each open a popup at the mouse pointer, plus a close button.
 * Close goes through the normal Closing event, so an owner that cancels it keeps the window hidden
 * for reuse.
 */
using Telvibex.Common.App.UI;
using System.Windows;
using System.Windows.Controls;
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
