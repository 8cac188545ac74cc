/*
 * Code-behind for the one-sided torsion screen: it caches the DataContext as
 * BaseTfViewModel<TorsionEinseitig> and forwards two child events into it. A modulus picked in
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
    /// Interaktionslogik für TorsionEinseitigView.xaml
    /// </summary>
    public partial class TorsionEinseitigView : UserControl
    {
        private BaseTfViewModel<TorsionEinseitig> _viewModel;

        #region read only

        public bool ReadOnly { get; set; }

        #endregion

        public TorsionEinseitigView()
        {
            InitializeComponent();

            DataContextChanged += (sender, args) =>
            {
                // Any other DataContext type leaves the field null, and then both handlers do
                // nothing.
                _viewModel = this.DataContext as BaseTfViewModel<TorsionEinseitig>;
            };
        }

        private void SelectEModulForQuerkontrZahlView_OnEModulBereichChanged(double? querKontraktionszahl)
        {
            if (_viewModel != null)
            {
                // Receives the number parsed from the clicked button's Tag, for example 210000 for
                // the first option.
                _viewModel.QuerkontraktionsZahl = querKontraktionszahl;
            }
        }

        private void WstKombinationView_OnTypeOfWerstoffKombinationClicked(object sender, RoutedEventArgs e)
        {
            // e.Source must be a boxed ETypeOfWerkstoffKombination; any other object makes the
            // cast throw an InvalidCastException.
            _viewModel?.SetTypeOfWerkstoffKombination((ETypeOfWerkstoffKombination) e.Source);
        }
    }
}
