/*
 * Code-behind for the two-sided torsion screen: it caches the DataContext as
 * BaseTfViewModel<TorsionZweiseitig> and forwards two child events into it. A modulus picked in
 * SelectEModulForQuerkontrZahlView is stored as QuerkontraktionsZahl. A combination click from
 * WstKombinationView is cast from the event source and passed to SetTypeOfWerkstoffKombination.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using static VelvaTra.Snap.Domain.Definitions;
using VelvaTra.Snap.Domain.FederElement;
using VelvaTra.Snap.Ui.ViewModels.FederElement.TF;

namespace VelvaTra.Snap.Ui.Views.FederElement.TF
{
    /// <summary>
    /// Interaktionslogik für TorsionZweiseitigView.xaml
    /// </summary>
    public partial class TorsionZweiseitigView : UserControl
    {
        private BaseTfViewModel<TorsionZweiseitig> _viewModel;

        #region read only

        public bool ReadOnly { get; set; }

        #endregion

        public TorsionZweiseitigView()
        {
            InitializeComponent();

            DataContextChanged += (sender, args) =>
            {
                // Any other DataContext type leaves the field null, and then both handlers do
                // nothing.
                _viewModel = this.DataContext as BaseTfViewModel<TorsionZweiseitig>;
            };
        }

        private void SelectEModulForQuerkontrZahlView_OnEModulBereichChanged(double? querkontraktionszahl)
        {
            if (_viewModel != null)
            {
                // Receives the number parsed from the clicked button's Tag, for example 115000 for
                // the second option.
                _viewModel.QuerkontraktionsZahl = querkontraktionszahl;
            }
        }

        private void WstKombinationView_OnTypeOfWerstoffKombinationClicked(object sender, RoutedEventArgs e)
        {
            // e.Source must be a boxed ETypeOfWerkstoffKombination; any other object makes the
            // cast throw an InvalidCastException.
            _viewModel?.SetTypeOfWerkstoffKombination((ETypeOfWerkstoffKombination)e.Source);
        }

    }
}
