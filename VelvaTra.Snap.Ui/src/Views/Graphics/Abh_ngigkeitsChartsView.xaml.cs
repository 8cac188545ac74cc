/*
 * Shows a line chart of how chosen results of a snap project depend on one chosen design
 * parameter. Project data comes in through the public update methods or the ProjectDataUpdated
 * event. The view keeps the project it received and hands only clones to the view model, which
 * computes the points and raises events back. Those events go through a ChartsProvider that holds
 * the current set of curves, and every change rebuilds all series from that set. Updates that
 * arrive while the Charts tab is hidden are deferred by a flag and replayed when that tab is
 * selected. UpdateProjectReference_InitViewModel must run first, because it wires up all the
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Telvibex.LoggingService;
using Telvibex.PrismServices;
using Prism.Events;
using VelvaTra.Snap.Domain;
using VelvaTra.Snap.Domain.DataExchange;
using VelvaTra.Snap.Domain.Graphics;
using VelvaTra.Snap.Prism;
using VelvaTra.Snap.Ui.Provider.Charts;
using VelvaTra.Snap.Ui.UiDomain;
using VelvaTra.Snap.Ui.ViewModels.Graphics;
using Visiblox.Charts;
using Visiblox.Charts.Primitives;
using Xceed.Wpf.Toolkit;

namespace VelvaTra.Snap.Ui.Views.Graphics
{
    /// <summary>
    ///     Interaktionslogik für AbhängigkeitsChartsView.xaml
    /// </summary>
    public partial class AbhängigkeitsChartsView
    {
        private readonly Style _axisTitleStyle;
        private readonly ControlTemplate _legendItemTemplate;
        private readonly ILoggingService _loggingService;
        private readonly AbhängigkeitsChartsViewModel _viewModel;
        /// <summary>
        /// Stays null until OneTimeInit runs, and its non-null value is also what stops the
        /// subscriptions from being added twice.
        /// </summary>
        private ChartsProvider _chartsProvider;
        /// <summary>
        /// Set when data arrived, or the view was reset, while the Charts tab was not showing, and
        /// cleared once the data has reached the view model.
        /// </summary>
        private bool _dataStillNeedToBeUpdated;
        /// <summary>
        /// Kept as received and never handed out directly; only clones of it go to the view model.
        /// </summary>
        private SnapProject _readOnlyProject;
        /// <summary>
        /// The TabControl two levels up, found on Loaded; while it is null, DataChanged ignores
        /// incoming project data.
        /// </summary>
        private TabControl _tabControl;

        public AbhängigkeitsChartsView()
        {
            InitializeComponent();

            _loggingService = PrismServiceManager.Instance.Resolve<ILoggingService>();
            _viewModel = new AbhängigkeitsChartsViewModel();
            DataContext = _viewModel;

            // Find Style/ControlTemplate from resources
            _axisTitleStyle = FindResource("AxisTitleStyle") as Style;
            _legendItemTemplate = FindResource("MyLegendItemTemplate") as ControlTemplate;

            Loaded += (sender, args) => { RegisterForUiEventToUpdateTheData(); };
        }

        /// <summary>
        /// Rebuilds the whole chart from the given curves. All series are removed first, so null,
        /// an empty list, or a first entry without an X parameter leaves an empty chart. The X axis
        /// title comes from the first curve only, and curves without data points are skipped.
        /// Errors are logged, not thrown.
        /// </summary>
        public void DataPointsChanged(List<PropertyChart> charts)
        {
            try
            {
                MyChart.Series.Clear();
                var xParameterItem = charts?.FirstOrDefault()?.XParameterItem;
                if (xParameterItem == null) return;

                MyChart.XAxis = new LinearAxis { Title = xParameterItem.KlarText, TitleStyle = _axisTitleStyle };

                MyChart.YAxis = new LinearAxis();

                foreach (var propertyChart in charts)
                {
                    if (propertyChart?.DataPoints?.Any() != true) continue;
                    var series = new LineSeries
                    {
                        ShowPoints = false,
                        PointShape = ShapeType.Circle,
                        PointSize = 7,
                        LineStrokeThickness = 2.5
                    };

                    var serie = new BindableDataSeries
                    {
                        ItemsSource = propertyChart.DataPoints,
                        XValueBinding = new Binding("X"),
                        YValueBinding = new Binding("Y")
                    };
                    series.DataSeries = serie;
                    // The legend text is the result's KlarText followed by its unit in brackets,
                    // so text T with unit U reads T [U].
                    series.DataSeries.Title = propertyChart.YResultItem.KlarText + " [" + propertyChart.YResultItem.Unit +
                                              "]";
                    series.LegendItemTemplate = _legendItemTemplate;
                    series.LineStroke = propertyChart.BrushOfResult;
                    MyChart.Series.Add(series);
                }
            }
            catch (Exception ex)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + ex.Message);
            }
        }

        /// <summary>
        /// Hands a clone to the view model and leaves the stored project and the pending flag
        /// unchanged.
        /// </summary>
        public void UpdateProjectData(SnapProject project)
        {
            _viewModel.ProjectDataUpdated(project.Clone());
        }

        /// <summary>
        /// Resets the view for a new project. OneTimeInit comes before RemoveAllCharts so that the
        /// provider exists on the first call. The flag is set so that the next switch to the Charts
        /// tab pushes the data through the view model again.
        /// </summary>
        public void UpdateProjectReference_InitViewModel(SnapProject project)
        {
            try
            {
                MyChart.Series.Clear();
                OneTimeInit();
                _chartsProvider?.RemoveAllCharts();
                _viewModel.Reset();
                _dataStillNeedToBeUpdated = true;
                _readOnlyProject = project;
                _viewModel.Init(_readOnlyProject.Clone());
            }
            catch (Exception ex)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + ex.Message);
            }
        }

        /// <summary>
        /// Handles project updates from the event. If the project is null or the Charts tab is not
        /// selected, only the pending flag is set.
        /// </summary>
        private void DataChanged(SnapProject project)
        {
            if (_tabControl == null) return;
            try
            {
                // Items are matched by Name. Cast or SingleOrDefault throws if an item is not a
                // MaterialTabItem or if two items share the name, and the catch block then logs
                // the error.
                var tabItem = _tabControl.Items.Cast<MaterialTabItem>().SingleOrDefault(m => m.Name == "TabItemCharts");

                if (project == null ||
                    ((MaterialTabItem) _tabControl.SelectedItem)?.Name != tabItem?.Name)
                {
                    _dataStillNeedToBeUpdated = true;
                    return;
                }

                _readOnlyProject = project;

                _viewModel.ProjectDataUpdated(_readOnlyProject.Clone());
                _dataStillNeedToBeUpdated = false;
            }
            catch (Exception ex)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + ex.Message);
            }
        }

        /// <summary>
        /// Gives each result a fixed colour by its Name, so a curve keeps its colour in whatever
        /// order curves are added. Names must match exactly, including the ones ending in " %".
        /// Null and unknown names get black.
        /// </summary>
        private Brush GetBrushOfResult(YResultItem resultItem)
        {
            if (resultItem == null) return Brushes.Black;
            switch (resultItem.Name)
            {
                case "Fügekraft":
                    return Brushes.Blue;
                case "Lösekraft":
                    return Brushes.MediumVioletRed;
                case "AuslenkkraftFürKippbewegung":
                    return Brushes.ForestGreen;
                case "MaxRandfaserDehnung %":
                    return Brushes.Goldenrod;
                case "UmfangsDehnung %":
                    return Brushes.Coral;
                case "UmfangsStauchung %":
                    return Brushes.DarkTurquoise;
                default:
                    return Brushes.Black;
            }
        }

        /// <summary>
        /// Called by the view model with the points of one result curve. Dispatcher.Invoke
        /// re-enters this method on the UI thread and blocks the caller until it is done.
        /// InsertOrUpdateChart returns the list of curves that the chart is then redrawn from.
        /// </summary>
        private void OnDataPointsChanged(List<DataPoint<double, double>> dataPoints,
            XParameterItem selectedXProperty,
            YResultItem selectedYResultItem)
        {
            if (!CheckAccess())
            {
                Dispatcher.Invoke(() =>
                    OnDataPointsChanged(dataPoints, selectedXProperty, selectedYResultItem));
                return;
            }

            if (_chartsProvider == null) return;

            var brush = GetBrushOfResult(selectedYResultItem);
            var charts =
                _chartsProvider.InsertOrUpdateChart(selectedXProperty, selectedYResultItem, brush, dataPoints);

            DataPointsChanged(charts);
        }

        /// <summary>
        /// Its body runs only once, guarded by _chartsProvider being null. A change of X parameter
        /// clears all curves, because DataPointsChanged labels the X axis from the first curve
        /// only. OnGetYValue evaluates a point on a clone of the stored project.
        /// </summary>
        private void OneTimeInit()
        {
            try
            {
                if (_chartsProvider == null)
                {
                    PrismServiceManager.Instance.Resolve<IEventAggregator>().GetEvent<ProjectDataUpdated>()
                        ?.Subscribe(OnProjectDataChanged);
                    _chartsProvider = new ChartsProvider();
                    _viewModel.OnXParameterChanging += () => { _chartsProvider.RemoveAllCharts(); };
                    _viewModel.OnDataPointsChanged += OnDataPointsChanged;
                    _viewModel.OnResultUnselected += OnResultUnselected;
                    _viewModel.OnGetYValue += (paramItem, resultItem, xValue) =>
                        _viewModel.GetYValue(_readOnlyProject.Clone(), resultItem, paramItem, xValue);
                }
            }
            catch (Exception ex)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + ex.Message);
            }
        }

        /// <summary>
        /// Every project update drops all curves first. When inputsInvalidInfo holds text, the
        /// chart is blanked through DataPointsChanged(null) instead of being recomputed.
        /// </summary>
        private void OnProjectDataChanged(Dex_ProjectDataUpdated payload)
        {
            _chartsProvider.RemoveAllCharts();
            if (string.IsNullOrWhiteSpace(payload.inputsInvalidInfo))
                DataChanged(payload.SnapProject);
            else
                DataPointsChanged(null);
        }

        /// <summary>
        /// Removes the curve of the deselected result and redraws the remaining ones, moving to the
        /// UI thread first as OnDataPointsChanged does.
        /// </summary>
        private void OnResultUnselected(YResultItem selectedYResultItem)
        {
            if (!CheckAccess())
            {
                Dispatcher.Invoke(() => OnResultUnselected(selectedYResultItem));
                return;
            }

            if (_chartsProvider == null) return;
            var charts = _chartsProvider?.RemoveChart(selectedYResultItem);

            DataPointsChanged(charts);
        }

        /// <summary>
        /// Loaded can fire more than once, so the early return and the remove-before-add keep a
        /// single SelectionChanged handler. The view must sit directly in a TabItem inside a
        /// TabControl; otherwise _tabControl stays null.
        /// </summary>
        private void RegisterForUiEventToUpdateTheData()
        {
            if (_tabControl != null) return;
            // Register to report Tab Changed
            _tabControl = (Parent as TabItem)?.Parent as TabControl;
            if (_tabControl != null)
            {
                _tabControl.SelectionChanged -= TabControl_OnSelectionChanged;
                _tabControl.SelectionChanged += TabControl_OnSelectionChanged;
            }
        }

        /// <summary>
        /// Replays a deferred update once the Charts tab becomes the selected tab.
        /// </summary>
        private void TabControl_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // to update to last values if tab is set
            var tabItem = _tabControl.Items.Cast<MaterialTabItem>().SingleOrDefault(m => m.Name == "TabItemCharts");
            if (((MaterialTabItem) _tabControl.SelectedItem).Name == tabItem?.Name && _dataStillNeedToBeUpdated)
            {
                _viewModel.ProjectDataUpdated(_readOnlyProject.Clone());
                _dataStillNeedToBeUpdated = false;
            }
        }

        /// <summary>
        /// Passes the project straight to the view model without cloning it here.
        /// </summary>
        public void IsotropieChanged(SnapProject clonedSnapProject)
        {
            _viewModel.IsotropieChanged(clonedSnapProject);
        }
    }
}
