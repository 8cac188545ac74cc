/*
 * Holds the input, load-schema and calculation sub-views for one project, choosing either the
 * static or the intermittent variants. The owner must call SetAndPrepareProjectViewModel before
 * CreateContentPresenters, since each sub-view takes the stored view model as its DataContext.
 * SetInteractorUi must be called before a static load-schema image is rendered, because the image
 * handler calls back through that interface. Results arrive through SetAndNotifyChangedResults and
 * are forwarded to the view model.
 */
using Telvibex.Common.Wpf.Applications.Provider;
using Telvibex.LoggingService;
using Telvibex.PrismServices;
using VelvaTra.Tank.Domain;
using VelvaTra.Tank.Ui.ViewModels;
using VelvaTra.Tank.Ui.Views.Intermittierend;
using VelvaTra.Tank.Ui.Views.Statisch;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace VelvaTra.Tank.Ui.Views
{
    /// <summary>
    /// Interaction logic for TankProjectEditView.xaml
    /// </summary>
    public partial class TankProjectEditView : UserControl
    {
        #region Private Fields
        private readonly ILoggingService _loggingService;
        /// <summary>
        /// Logging is optional; if the resolve fails, _loggingService stays null and the view still
        /// works.
        /// </summary>
        public TankProjectEditView()
        {
            InitializeComponent();


            try
            {
               _loggingService =  PrismServiceManager.Instance.Resolve<ILoggingService>();
             
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The main UI. It receives schema image bytes and recalculation requests.
        /// </summary>
        private VelvaTra.Tank.Ui.Interfaces.ITankMainUi _interactorUi;
        private ProjectViewModel _projectViewModel;
        private Action<RenderTargetBitmap> _imageHandler;
        private UserControl _tempUndBelastungView;
        private BaseInputBelastungView _viewBaseInputs;
        private UserControl _viewCalculations;
        #endregion

        #region Public Methods

        /// <summary>
        /// Does nothing when no view model has been set. Otherwise it drops the view model and the
        /// DataContext, so the view no longer binds to the project.
        /// </summary>
        public void Dispose()
        {
            if (_projectViewModel == null)
            {
                return;
            }
            _projectViewModel.OnImageOfBelastungsDatenHaveToChange -= _imageHandler;
            _imageHandler = null;

            _projectViewModel = null;
            this.DataContext = null;
        }

        /// <summary>
        /// MainViewTank first passes null and then the new results. Without a view model the call
        /// is ignored.
        /// </summary>
        public void SetAndNotifyChangedResults(ProjectResults projectResults)
        {
            _projectViewModel?.SetAndNotifyChangedResults(projectResults);
        }

        public void SetInteractorUi(VelvaTra.Tank.Ui.Interfaces.ITankMainUi tankMainUi)
        {
            _interactorUi = tankMainUi;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// TabIndex values 10, 20 and 30 set the keyboard order to inputs, calculations, then load
        /// cycles. The grid rows show the load cycles above the calculations, so tab order differs
        /// from visual order.
        /// </summary>
        private void CreateAndSetContentsOfPresenters_Intermitt()
        {
            _viewBaseInputs = new VelvaTra.Tank.Ui.Views.Intermittierend.InputIntermittBelastungView();
            _viewBaseInputs.DataContext = _projectViewModel;
            _viewBaseInputs.TabIndex = 10;
            ContentPresenterBaseInputs.Content = _viewBaseInputs;

            _viewCalculations = new VelvaTra.Tank.Ui.Views.Intermittierend.Intermitt_CalculationsView();
            _viewCalculations.DataContext = _projectViewModel;
            _viewCalculations.TabIndex = 20;
            ContentPresenterCalculationsView.Content = _viewCalculations;

            _tempUndBelastungView = new VelvaTra.Tank.Ui.Views.Intermittierend.ItemsControlLastZyklen();
            _tempUndBelastungView.DataContext = _projectViewModel;
            _tempUndBelastungView.TabIndex = 30;
            ContentPresenterTempUndBelastungsschema.Content = _tempUndBelastungView;

          
        }

        private void CreateAndSetTheInitialContentsOfPresenters_Static()
        {
            _viewBaseInputs = new VelvaTra.Tank.Ui.Views.Statisch.InputStatBelastungView();
            _viewBaseInputs.DataContext =  _projectViewModel;
            _viewBaseInputs.TabIndex = 10;
            ContentPresenterBaseInputs.Content = _viewBaseInputs;


            _viewCalculations = new Stat_CalculationsView();
            _viewCalculations.DataContext = _projectViewModel; 
            _viewCalculations.TabIndex = 20;
            ContentPresenterCalculationsView.Content = _viewCalculations;


            _tempUndBelastungView = new Statisch.Stat_TempUndBelastungView();
            _tempUndBelastungView.DataContext = _projectViewModel;
            _tempUndBelastungView.TabIndex = 30;
            ContentPresenterTempUndBelastungsschema.Content = _tempUndBelastungView;
        }

        public void SetAndPrepareProjectViewModel(ProjectViewModel projectViewModel, bool statischeBelastung)
        {
            _projectViewModel = projectViewModel;

            // Only static projects get the image handler. Each rendered load-schema image is
            // converted to PNG bytes, stored through the main UI, and followed by a recalculation.
            if (statischeBelastung)
            {
                projectViewModel.OnImageOfBelastungsDatenHaveToChange -= new Action<RenderTargetBitmap>((renderTargetImg) =>
                {
                    return;
                });

                _imageHandler = new Action<RenderTargetBitmap>((renderTargetImg) =>
                {
               
                    byte[] imgBytes = Telvibex.Common.Wpf.Images.GetPngBytesFromImageSource(renderTargetImg);
                    _interactorUi.UpdateProjectSchemaImageBytes(imgBytes);
                    _interactorUi.CalculationAndUpdateProjectResults();
                });
                projectViewModel.OnImageOfBelastungsDatenHaveToChange += _imageHandler;
            }


           
        }

        /// <summary>
        /// Chooses the static or intermittent set of sub-views. It must run after
        /// SetAndPrepareProjectViewModel.
        /// </summary>
        public void CreateContentPresenters(bool staischeBelastung)
        {
            if (staischeBelastung)
            {
                CreateAndSetTheInitialContentsOfPresenters_Static();
            }
            else
            {
                CreateAndSetContentsOfPresenters_Intermitt();
            }
        }

        #endregion
    }
}
