/*
 * Fills a print-preview FlowDocument from a PrintPreviewViewModel by building input and result
 * views for the project's spring element through SnapUiHelper each time DataContext changes. Each
 * view goes into one of the document's named ContentPresenters. The other-input view is built
 * first because it yields the spring-element view model that the graphic, latch and result views
 * then share as their data. Results are either the regular result view or, when validation leaves
 * an invalid text, a HinweiseView showing that text.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Telvibex.LoggingService;
using Telvibex.PrismServices;
using VelvaTra.Snap.Domain;
using VelvaTra.Snap.Ui.Interfaces;
using VelvaTra.Snap.Ui.ViewModels;

namespace VelvaTra.Snap.Ui.Views.PrintPreview
{
    /// <summary>
    ///     Interaction logic for FlowDocReader.xaml
    /// </summary>
    public partial class FlowDocReader : UserControl
    {
        #region Member

        private readonly ILoggingService _loggingService;

        private PrintPreviewViewModel _viewModel;

        #endregion

        #region Properties

        public ISnapMainUi MainUi { get; set; }

        #endregion

        #region ctor

        public FlowDocReader()
        {
            InitializeComponent();
            _loggingService = PrismServiceManager.Instance.Resolve<ILoggingService>();
            // The new DataContext must be a PrintPreviewViewModel, because CreateContent reads
            // _viewModel.Project without a null check.
            DataContextChanged += (sender, args) =>
            {
                _viewModel = DataContext as PrintPreviewViewModel;
                CreateContent();
            };
        }

        private void CreateContent()
        {
            // Project itself may be null; the null-conditional reads then pass null type and
            // element to every helper.
            var project = _viewModel.Project;

            // Built first because its out parameter supplies the view model that all later
            // sections use.
            var otherInputContent =
                SnapUiHelper.CreateContentViewOfOtherInputData(project?.TypeOfFederElement, null, project?.FederElement, true,
                    out var federElementViewModel, null);

            var graphicInputsContent = SnapUiHelper.CreateContentOfFederElementGraphicInputs(project?.TypeOfFederElement, project?.FederElement);
            if (graphicInputsContent != null)
            {
                graphicInputsContent.DataContext = federElementViewModel;
                // Bound to the shared view model, with the assigned cross-section image hidden in
                // the preview.
                graphicInputsContent.ShowAssginedQuerschnittImage = false;
            }

            ContentPresenterGraphicInputs.Content = graphicInputsContent;

            var rastElementContent = SnapUiHelper.CreateContentOfRastElementInputs(federElementViewModel, project?.FederElement, true);
            ContentPresenterRastElement.Content = rastElementContent;

            ContentPresenterSonstigeEingaben.Content = otherInputContent;

            // Notifies the main UI with the project and a null second argument before the results
            // are built.
            MainUi?.OnProjectPropertyChanged?.Invoke(project, null);
            SetResultViewContent(federElementViewModel, project);
        }

        private void SetResultViewContent(IFederElementViewModel federElementeViewModel, SnapProject clonedProject)
        {
            try
            {
                // Validation runs before InvalidInfo is read, so the choice of result view
                // reflects the current inputs.
                federElementeViewModel?.InputValidationObject?.InputsValidation();
                UserControl resultsView;

                if (string.IsNullOrWhiteSpace(federElementeViewModel?.InvalidInfo))
                {
                    resultsView =
                        SnapUiHelper.CreateContentOfHinweiseUndErgebnisse(clonedProject?.TypeOfFederElement, true);
                    if (resultsView != null)
                        resultsView.DataContext = federElementeViewModel;
                }
                else
                {
                    // InvalidInfo is non-empty here, so federElementeViewModel cannot be null in
                    // this branch.
                    resultsView = new HinweiseView { Text = federElementeViewModel.InvalidInfo };
                }

                ContentPresenterResults.Content = resultsView;
            }
            catch (Exception ex)
            {
                // Only the method name and message are logged; ContentPresenterResults keeps its
                // previous content because the assignment is the last step.
                _loggingService.ErrorFormat(GetType(), "{0}: {1}", MethodBase.GetCurrentMethod()?.Name, ex.Message);
            }
        }

        #endregion
    }
}
