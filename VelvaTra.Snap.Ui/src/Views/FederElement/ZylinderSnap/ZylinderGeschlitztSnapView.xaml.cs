/*
 * Code-behind of ZylinderGeschlitztSnapView that passes a clicked material combination type on to
 * its view model.
 */
using System.Windows;
using System.Windows.Controls;
using static VelvaTra.Snap.Domain.Definitions;
using VelvaTra.Snap.Ui.ViewModels.FederElement.ZylinderSnap;

namespace VelvaTra.Snap.Ui.Views.FederElement.ZylinderSnap
{
    /// <summary>
    /// Interaktionslogik für ZylinderGeschlitztSnapView.xaml
    /// </summary>
    public partial class ZylinderGeschlitztSnapView : UserControl
    {
        private ZylinderGeschlitztSnapViewModel _viewModel;

        public ZylinderGeschlitztSnapView()
        {
            InitializeComponent();
            // Cached on every DataContext change; a DataContext of any other type gives null, so
            // later clicks do nothing.
            DataContextChanged += (sender, args) =>
            {
                _viewModel = DataContext as ZylinderGeschlitztSnapViewModel;
            };
        }

        public bool ReadOnly { get; set; }

        private void WstKombinationView_OnTypeOfWerstoffKombinationClicked(object sender, RoutedEventArgs e)
        {
            // The routed event's Source holds the ETypeOfWerkstoffKombination value of the clicked
            // option.
            _viewModel?.SetTypeOfWerkstoffKombination((ETypeOfWerkstoffKombination)e.Source);
        }
    }
}
