/*
 * An info button opens a popup of material radio buttons. Clicking one closes the popup, parses
 * that button's Tag as a number and raises EModulBereichChanged with the result.
 */
using System;
using System.Windows.Controls.Primitives;

namespace VelvaTra.Snap.Ui.Views.FederElement.TF
{
    public partial class SelectEModulForQuerkontrZahlView
    {
        public delegate void DelegateEModulBereichChanged(double? querKontraktionszahl);
        public event DelegateEModulBereichChanged EModulBereichChanged;

        public SelectEModulForQuerkontrZahlView()
        {
            InitializeComponent();
        }

        private void EModulBereich_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            Popup.IsOpen = false;

            var einsatzfall = (sender as Xceed.Wpf.Toolkit.MaterialRadioButton)?.Tag as string;

            // The en-GB culture fixes how the text is parsed, so a Tag of "210000" gives 210000
            // whatever the user's culture is; the Tag is the E-modulus of the chosen material,
            // from which the Poisson's ratio is derived.
            var eModul = Convert.ToDouble(einsatzfall, new System.Globalization.CultureInfo("en-GB"));
            var querKontraktionszahl = Telvibex.Common.Logics.Deformationskennwerte.GetQuerkontrationsZahlKunststoffe(eModul, false);

            EModulBereichChanged?.Invoke(querKontraktionszahl);
        }

        private void PopUpEModulbereiche_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            Popup.IsOpen = true;
        }
    }
}
