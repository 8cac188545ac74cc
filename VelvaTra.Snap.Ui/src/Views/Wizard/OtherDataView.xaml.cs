/*
 * Keeps the wizard view model from its DataContext and stores on it the Werkstoff combination the
 * user clicks.
 */
using System.Windows;
using System.Windows.Controls;
using Telvibex.Common.Language;
using static VelvaTra.Snap.Domain.Definitions;

namespace VelvaTra.Snap.Ui.Views.Wizard;

/// <summary>
///     Interaction logic for OtherDataView.xaml
/// </summary>
public partial class OtherDataView : UserControl
{
    private ViewModels.NewProjectWizardViewModel _viewModel;

    public OtherDataView()
    {
        InitializeComponent();
        DataContextChanged += (sender, args) => { _viewModel = DataContext as ViewModels.NewProjectWizardViewModel; };
    }

    private void WstKombinationView_OnTypeOfWerstoffKombinationClicked(object sender, RoutedEventArgs e)
    {
        // The click event must carry an ETypeOfWerkstoffKombination as its Source; any other value
        // makes this cast throw.
        _viewModel.TypeOfWstKombination = (ETypeOfWerkstoffKombination)e.Source;
    }
}
