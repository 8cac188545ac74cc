/*
 * Handles forward navigation in the new-project wizard. On each Next click it picks the page that
 * follows the FederElement page from the chosen FederElement type. It then asks the view model
 * whether the current page's selection is complete and cancels the move if it is not. The view
 * model is taken from DataContext whenever that changes, so DataContext must be set before the
 * first Next.
 */
using System.Windows;
using Telvibex.Common.Language;
using static VelvaTra.Snap.Domain.Definitions;
using VelvaTra.Snap.Ui.ViewModels;
using VelvaTra.Snap.Validation;
using Xceed.Wpf.Toolkit;
using Xceed.Wpf.Toolkit.Core;

namespace VelvaTra.Snap.Ui.Views.Wizard;

public partial class NewProjectWizardWindow : Window
{
    private NewProjectWizardViewModel _viewModel;

    public NewProjectWizardWindow()
    {
        InitializeComponent();

        // _viewModel becomes null when the DataContext is not a NewProjectWizardViewModel.
        DataContextChanged +=
            (sender, args) => { _viewModel = DataContext as NewProjectWizardViewModel; };
    }

    /// <summary>
    /// Pages with no check, such as the final page, always pass; a null answer blocks navigation
    /// just like false, because the caller accepts only true.
    /// </summary>
    private bool? CheckForNextPage(WizardPage currentPage)
    {
        if (currentPage == PageFederElement)
            return _viewModel.IsOneUseableFederElementSelected();

        if (currentPage == PageOtherData)
            return _viewModel.IsTypeOfWerkstoffKombinationSelected();

        if (currentPage == PageRastElement)
            return _viewModel.IsOneRastElementSelected();

        return true;
    }

    private void Wizard_Finish(object sender, CancelRoutedEventArgs e)
    {
    }

    private void Wizard_OnNext(object sender, CancelRoutedEventArgs e)
    {
        // Pages of type Interior are neither rerouted nor checked.
        if (Wizard.CurrentPage.PageType == WizardPageType.Interior)
            return;

        if (Wizard.CurrentPage == PageFederElement)
        {
            // The closed ball and the slotted cylinder skip the Rastelement page and go straight to
            // the other-data page.
            var nextPage = _viewModel.SnapProject.TypeOfFederElement is ETypeOfFederElement.KugelGeschlossen
                or ETypeOfFederElement.Zylinderschnappverbindung_geschlitzt
                ? PageOtherData
                : PageRastElement;

            Wizard.CurrentPage.NextPage = nextPage;
        }

        var result = CheckForNextPage(Wizard.CurrentPage);

        if (result != true)
        {
            e.Cancel = true;
        }
    }

    private void Wizard_OnPrevious(object sender, CancelRoutedEventArgs e)
    {
    }
}
