/*
 * Code-behind of KugelSnapView that passes a clicked material combination type on to its view
 * model.
 */
using System.Windows;
using static VelvaTra.Snap.Domain.Definitions;
using VelvaTra.Snap.Ui.ViewModels.FederElement.KugelSnap;

namespace VelvaTra.Snap.Ui.Views.FederElement.KugelSnap
{
    /// <summary>
    /// Interaktionslogik für KugelSnapView.xaml
    /// </summary>
    public partial class KugelSnapView
    {
        private KugelSnapViewModel _viewModel;

        public KugelSnapView()
        {
            InitializeComponent();
            // The view model is re-read on every DataContext change; any other DataContext type
            // gives null, and clicks are then ignored.
            DataContextChanged += (sender, args) => { _viewModel = DataContext as KugelSnapViewModel; };
        }

        public bool ReadOnly { get; set; }

        private void WstKombinationView_OnTypeOfWerstoffKombinationClicked(object sender, RoutedEventArgs e)
        {
            // e.Source holds the ETypeOfWerkstoffKombination value of the clicked option.
            _viewModel?.SetTypeOfWerkstoffKombination((ETypeOfWerkstoffKombination)e.Source);
        }
    }
}
