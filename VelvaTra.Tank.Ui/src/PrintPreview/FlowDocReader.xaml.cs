/*
 * Hosts the printable inputs and results views for a print preview. Each time its DataContext
 * changes, it first asks the main UI, if one is set, to recalculate project results. It then
 * builds fresh Inputs and Results controls that share the same print preview view model. Any
 * failure while building them is logged rather than thrown.
 */
using Telvibex.LoggingService;
using Telvibex.PrismServices;
using VelvaTra.Tank.Ui.Interfaces;
using VelvaTra.Tank.Ui.ViewModels;
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace VelvaTra.Tank.Ui.PrintPreview
{
    /// <summary>
    /// Interaction logic for FlowDocReader.xaml
    /// </summary>
    public partial class FlowDocReader : UserControl
    {
        private readonly ILoggingService _loggingService;
        private PrintPreviewViewModel? _viewModel;

        public FlowDocReader()
        {
            InitializeComponent();

            _loggingService = PrismServiceManager.Instance.Resolve<ILoggingService>();

            // The order matters: the recalculation runs before the child controls are created and
            // bound. MainUi must be assigned before the DataContext changes, or this step is
            // silently skipped.
            DataContextChanged += (sender, args) =>
            {
                MainUi?.CalculationAndUpdateProjectResults();
                // If the new DataContext is not a PrintPreviewViewModel, this is null and both
                // child controls get a null DataContext.
                _viewModel = DataContext as PrintPreviewViewModel;
                CreateContent();
            };
        }
        #region Properties ***********************************************************************

        public ITankMainUi? MainUi { get; set; }

        #endregion



        #region Private methods ******************************************************************

        /// <summary>
        /// Replaces any previous child controls on every call, so a second DataContext change
        /// rebuilds both views instead of rebinding the old ones.
        /// </summary>
        private void CreateContent()
        {
            try
            {
                var inputs = new Inputs();
                inputs.DataContext = _viewModel;
                ContentPresenterInputs.Content = inputs;

                var results = new Results();
                results.DataContext = _viewModel;
                ContentPresenterResults.Content = results;
            }
            catch (Exception ex)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + ex.Message);
            }
        }

        #endregion
    }
}
