/*
 * Edits a tank's load schedule as rows of start hour, duration, fill height and temperature, and
 * keeps a grid, an editing provider and a two-series step chart consistent with each other.
 * Incoming Data is loaded into _belastungsDatenEditingProvider, which holds the ordered schedule,
 * and is then copied into BelastungsDatenCollection, which the grid shows. Cell and row edits are
 * turned into start-time or duration deltas for the provider, and the chart and X axis are then
 * rebuilt from the provider's list. Chart X values are ticks measured from _baseDateTime, so every
 * conversion between hours and chart positions must use that same base. The first segment's start
 * cell is locked and styled differently.
 */
using VelvaTra.Language.Properties;
using System.ComponentModel;
using VelvaTra.Tank.Ui.Controls.Provider;
using VelvaTra.Tank.Domain.BelastungData;
using Telvibex.Common.Wpf.Helper;
using Telvibex.LoggingService;
using Telvibex.PrismServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using LiveCharts;
using LiveCharts.Defaults;
using LiveCharts.Wpf;
using Color = System.Windows.Media.Color;

namespace VelvaTra.Tank.Ui.Controls
{
    /// <summary>
    /// Interaktionslogik für Stat_BelastungsSchemaView.xaml
    /// </summary>
    public partial class Stat_BelastungsSchemaView : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Setting Data replaces the whole schedule through OnDataChanged. Changing the list's
        /// contents in place does not raise that callback.
        /// </summary>
        public static readonly DependencyProperty DataProperty = DependencyProperty.Register(
            "Data",
            typeof(List<StatBelastungData>),
            typeof(Stat_BelastungsSchemaView),
            new PropertyMetadata(null, OnDataChanged));

        /// <summary>
        /// Tank height applied to all segments through the provider. A change rewrites the grid,
        /// the Data list and the chart.
        /// </summary>
        public static readonly DependencyProperty FüllstandshöheProperty = DependencyProperty.Register(
            "Füllstandshöhe",
             typeof(int?),
            typeof(Stat_BelastungsSchemaView),
             new PropertyMetadata(null, OnFüllstandshöheChanged));

        private readonly ILoggingService _loggingService;
        /// <summary>
        /// Bound to the chart's AxisX. UpdateXAxis refills this same instance instead of replacing
        /// it, so the binding keeps working.
        /// </summary>
        private AxesCollection _axesCollection = new();
        /// <summary>
        /// Origin of the chart's time axis: midnight ten days before construction. Points sit at
        /// this base plus the segment hours, and the axis labels subtract it again.
        /// </summary>
        private DateTime _baseDateTime;
        private bool _canEditTheFüllhöhe;

        private BelastungsDatenEditingProvider _belastungsDatenEditingProvider = new();
        private ChartValues<DateTimePoint> _füllhöheChartValues = new();

        /// <summary>
        /// Marks the locked first start cell; reapplied by SetFirstCell.
        /// </summary>
        private Brush _firstCellBackground = Brushes.LightGray;
        private FontStyle _firstCellFontStyle = FontStyles.Italic;
        private ChartValues<DateTimePoint> _temperaturChartValues = new();

        private StatBelastungData? _selectedBelastungsDatum;

        public Stat_BelastungsSchemaView()
        {
            try
            {
                // SetFirstCell is deferred to Loaded because grid cells do not exist before the
                // control is laid out.
                this.InitializeComponent();

                this.Loaded += (sender, args) => { SetFirstCell(); };

                _loggingService = PrismServiceManager.Instance.Resolve<ILoggingService>();

                var d = DateTime.Now.AddDays(-10);
                _baseDateTime = new DateTime(d.Year, d.Month, d.Day,0,0,0);

                RegisterForCollectionActions();

                // The backing field starts as false, so the fill-height column is read-only until
                // CanEditTheFüllhöhe is set to true.
                ColumnFüllhöhe.IsReadOnly = !CanEditTheFüllhöhe;
            }
            catch (Exception )
            {
            }
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        public List<StatBelastungData>? Data
        {
            get => (List<StatBelastungData>)GetValue(DataProperty);
            set => SetValue(DataProperty, value);
        }

        public AxesCollection AxesCollection => _axesCollection;

        public bool CanEditTheFüllhöhe
        {
            get => _canEditTheFüllhöhe;
            // Keeps the column's read-only state in step with the flag. When the flag is false,
            // OnBeginningEdit also pre-fills new rows.
            set
            {
                _canEditTheFüllhöhe = value;
                ColumnFüllhöhe.IsReadOnly = !_canEditTheFüllhöhe;
            }
        }

        /// <summary>
        /// Bound to the grid. TakeoverTheData clears and refills this one instance, and
        /// RegisterForCollectionActions hooks its removal events in the constructor.
        /// </summary>
        public MyObservableCollection<StatBelastungData> BelastungsDatenCollection { get; private set; } = new();

        public ChartValues<DateTimePoint> FüllhöheChartValues
        {
            get => _füllhöheChartValues;
            set => SetField(ref _füllhöheChartValues, value);
        }

        public Brush FüllhöheColor { get; set; }

        public Brush FüllhöheSeparatorStroke { get; set; }

        public Brush FüllhöheStroke { get; set; }

        public int? Füllstandshöhe
        {
            get => (int?)GetValue(FüllstandshöheProperty);
            set => SetValue(FüllstandshöheProperty, value);
        }

        /// <summary>
        /// Write-only. True hides the fill-height column; false leaves its visibility unchanged.
        /// </summary>
        public bool HideColumnFüllhöhe
        {
            set => SetVisiblityColumnFüllhöhe(value);
        }

        public ILoggingService LoggingService => _loggingService;

        public StatBelastungData? SelectedBelastungsDatum
        {
            get => _selectedBelastungsDatum;
            set
            {
                SetField(ref _selectedBelastungsDatum, value);
            }
        }

        public SeriesCollection SeriesCollection { get; set; } = null!;

        public ChartValues<DateTimePoint> TemperaturChartValues
        {
            get => _temperaturChartValues;
            set => SetField(ref _temperaturChartValues, value);
        }

        public Brush TemperaturColor { get; set; }

        public Brush TemperaturSeperatorStroke { get; set; }

        /// <summary>
        /// Returns the rendered chart and the provider's current schedule, which includes edits not
        /// yet written back to Data. The bitmap is null when the chart has no size yet. On an
        /// exception both outputs stay null or keep whatever was assigned before the failure.
        /// </summary>
        public void CreateImageAndGetData(out RenderTargetBitmap? renderTargetBitmap, out List<StatBelastungData>? data)
        {
            renderTargetBitmap = null;
            data = null;

            try
            {
                renderTargetBitmap = CreateChartAsImage();
                data = _belastungsDatenEditingProvider.GetAllData();
            }
            catch (Exception e)
            {
                _loggingService.ErrorFormat(GetType(), "{0}: {1}", MethodBase.GetCurrentMethod()?.Name, e.Message);
            }
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raises PropertyChanged only when the value really changes, and returns whether it did.
        /// </summary>
        protected bool SetField<T>(ref T field, T value, [CallerMemberName] string? propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;

            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// Full reload: clears the provider, fills it from the new list, applies the tank height,
        /// then mirrors the list into the grid collection. An empty list gets a default segment (Id
        /// 1, start 0, 1000 h, height 2400, 23 °C) added to the caller's own list.
        /// </summary>
        private static void OnDataChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not Stat_BelastungsSchemaView view)
                return;

            try
            {
                view._belastungsDatenEditingProvider.Clear();
                var dataList = e.NewValue as List<StatBelastungData>;
                if (dataList is not null && !dataList.Any())
                {
                    dataList.Add(new StatBelastungData()
                    {
                        Id = 1,
                        Füllhöhe = 2400,
                        StartAtAsHour = 0,
                        DurationAsHour = 1000,
                        Temperatur = 23
                    });
                }

                view.AddAndSortEditingProviderData(dataList!);
                // Must run after the provider is filled, so that the height reaches the newly
                // loaded segments.
                view._belastungsDatenEditingProvider.UpdateFüllstandshöhen(view.Füllstandshöhe);
                TakeoverTheData(view.LoggingService, view.BelastungsDatenCollection, dataList!);

                // Only non-empty data redraws the chart and axis, so a null list leaves the old
                // chart showing.
                if (view.Data?.Any() == true)
                {
                    view.CreateChartValues(view.Data);
                    view.UpdateXAxis(view.Data);
                }

                // Only takes effect while the height is unset. In that case
                // OnFüllstandshöheChanged runs and rewrites Data from the provider.
                view.Füllstandshöhe ??= 2400;
            }
            catch (Exception ex)
            {
                view!.LoggingService.ErrorFormat(view.GetType(), "{0}: {1}", MethodBase.GetCurrentMethod()?.Name, ex.Message);
            }
        }

        private static void OnFüllstandshöheChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not Stat_BelastungsSchemaView view)
                return;

            try
            {
                // Before any Data has been set there is nothing to update, and a cleared height
                // (null) is ignored.
                if (view is null || view.Data is null || e.NewValue is null)
                    return;

                view._belastungsDatenEditingProvider.UpdateFüllstandshöhen(e.NewValue as int?);
                var data = view._belastungsDatenEditingProvider.GetAllData();
                TakeoverTheData(view.LoggingService, view.BelastungsDatenCollection, data);
                if (view.Data is not null)
                {
                    // Refills the same list instance, so the caller's reference sees the
                    // provider's current order and heights without OnDataChanged running again.
                    view.Data.Clear();
                    view.Data.AddRange(data);

                    if (data.Any())
                    {
                        view.CreateChartValues(view.Data);
                        view.UpdateXAxis(view.Data);
                    }
                }
            }
            catch (Exception ex)
            {
                view?.LoggingService.ErrorFormat(view.GetType(), "{0}: {1}", MethodBase.GetCurrentMethod()?.Name, ex.Message);
            }
        }

        /// <summary>
        /// Clears and re-adds item by item so the bound collection instance stays the same and the
        /// grid updates through collection notifications.
        /// </summary>
        private static void TakeoverTheData(ILoggingService loggingService, MyObservableCollection<StatBelastungData> belastungsDatenCollection, List<StatBelastungData> data)
        {
            try
            {
                belastungsDatenCollection.Clear();
                foreach (var item in data)
                {
                    belastungsDatenCollection.Add(item);
                }
            }
            catch (Exception e)
            {
                loggingService.ErrorFormat(typeof(Stat_BelastungsSchemaView), "{0}: {1}", MethodBase.GetCurrentMethod()?.Name, e.Message);
            }
        }

        private void AddAndSortEditingProviderData(List<StatBelastungData> data)
        {
            _belastungsDatenEditingProvider.Clear();
            _belastungsDatenEditingProvider.AddAndSortData(data);
        }

        /// <summary>
        /// Returns true and cancels the edit when the current row has Id 1 and the column shown
        /// first (Start) is being edited. Returns false otherwise, and null after a logged
        /// exception. OnBeginningEdit goes on only for false.
        /// </summary>
        private bool? CancelEditingByTheFirstCell(object sender, DataGridBeginningEditEventArgs e)
        {
            try
            {
                if ((sender as DataGrid)?.CurrentItem is StatBelastungData statBelastungData && statBelastungData.Id == 1 && e.Column.DisplayIndex == 0)
                {
                    e.Cancel = true;
                    return true;
                }

                return false;
            }
            catch (Exception exception)
            {
                _loggingService.ErrorFormat(GetType(), "{0}: {1}", MethodBase.GetCurrentMethod()?.Name, exception.Message);
                return null;
            }
        }

        private void Chart_OnDataClick(object sender, ChartPoint chartpoint)
        {
            try
            {
                // Turns chart ticks back into hours from the base. For example, X = base ticks + 5
                // h of ticks gives startHour = 5, and the row starting at hour 5 is selected.
                // Matching is exact, so a point at a segment's end is matched only to the row whose
                // start equals that hour.
                double startHour = (chartpoint.X - _baseDateTime.Ticks) / TimeSpan.FromHours(1).Ticks;
                SelectedBelastungsDatum = BelastungsDatenCollection.SingleOrDefault(m => m.StartAtAsHour == startHour);
            }
            catch (Exception e)
            {
                _loggingService.ErrorFormat(GetType(), "{0}: {1}", MethodBase.GetCurrentMethod()?.Name, e.Message);
            }
        }

        private RenderTargetBitmap? CreateChartAsImage()
        {
            try
            {
                CartesianChart chart = Chart;
                var width = (int)chart.ActualWidth;
                var height = (int)chart.ActualHeight;

                if (width == 0 || height == 0)
                    return null;

                // Lays the chart out at its current size so the visual is arranged before it is
                // rendered into the bitmap.
                chart.Measure(new System.Windows.Size(width, height));
                chart.Arrange(new Rect(new System.Windows.Size(width, height)));

                (double dpiX, double dpiY) = DpiHelper.GetDpi();

                var renderTargetBitmap = new RenderTargetBitmap(width, height, dpiX, dpiY, PixelFormats.Pbgra32);

                renderTargetBitmap.Render(chart);

                return renderTargetBitmap;
            }
            catch (Exception e)
            {
                _loggingService.ErrorFormat(GetType(), "{0}: {1}", MethodBase.GetCurrentMethod()?.Name, e.Message);
            }

            return null;
        }

        /// <summary>
        /// Each segment adds two points with the same value, at its start and at its end, which
        /// gives flat steps (the XAML series use no smoothing). For example, start 0 and duration
        /// 1000 at height 2400 give (base, 2400) and (base + 1000 h, 2400).
        /// </summary>
        private void CreateChartValues(List<StatBelastungData> orderedData)
        {
            try
            {
                FüllhöheChartValues.Clear();
                TemperaturChartValues.Clear();

                if (orderedData == null)
                    return;

                // Segments without a fill height are skipped for both series, so the temperature
                // series has the same points as the height series.
                foreach (var item in orderedData.Where(m => m.Füllhöhe.HasValue))
                {
                    FüllhöheChartValues.Add(new DateTimePoint(_baseDateTime.AddHours(item.StartAtAsHour), item.Füllhöhe!.Value));
                    FüllhöheChartValues.Add(new DateTimePoint(_baseDateTime.AddHours(item.StartAtAsHour + item.DurationAsHour), item.Füllhöhe!.Value));
                    TemperaturChartValues.Add(new DateTimePoint(_baseDateTime.AddHours(item.StartAtAsHour), item.Temperatur));
                    TemperaturChartValues.Add(new DateTimePoint(_baseDateTime.AddHours(item.StartAtAsHour + item.DurationAsHour), item.Temperatur));
                }
            }
            catch (Exception e)
            {
                _loggingService.ErrorFormat(GetType(), "{0}: {1}", MethodBase.GetCurrentMethod()?.Name, e.Message);
            }
        }

        #region Set the XAxis

        private Axis? CreateXAxis(List<StatBelastungData> data)
        {
            try
            {
                if (!data.Any())
                    return null;

                // The axis end is taken from the segment with the highest Id, not the latest
                // start. For example, start 1000 plus duration 1000 gives 2000 h, so a separator
                // every 200 h.
                var lastData = data.OrderBy(m => m.Id).Last();
                double intervall = (lastData.StartAtAsHour + lastData.DurationAsHour) / 10;

                return new Axis()
                {
                    LabelFormatter = value =>
                    {
                        // Labels are whole hours since _baseDateTime, which is the inverse of the
                        // point positions set in CreateChartValues.
                        var ticksFromBase = new DateTime((long)value).Ticks - _baseDateTime.Ticks;
                        double hours = 1.0 * ticksFromBase / TimeSpan.FromHours(1).Ticks;
                        return ($"{hours:N0}");
                    },
                    Separator = new LiveCharts.Wpf.Separator
                    {
                        Step = TimeSpan.FromHours(intervall).Ticks,
                        Stroke = new SolidColorBrush(Color.FromArgb(128, 000, 000, 000))
                    },
                    Title = VelvaTra.Language.Properties.Resources.Anwendungszeit__Betriebszeit_ + " [h]",
                    Foreground = Brushes.Black,
                    FontSize = 14,
                };
            }
            catch (Exception e)
            {
                _loggingService.ErrorFormat(GetType(), "{0}: {1}", MethodBase.GetCurrentMethod()?.Name, e.Message);
            }

            return null;
        }

        /// <summary>
        /// Columns are told apart by display position: 0 is the start time and 1 is the duration.
        /// This event fires before the typed text is written to the item, so the handlers compare
        /// the item's old value with the editor text.
        /// </summary>
        private void DataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            if (e.EditAction == DataGridEditAction.Commit)
            {
                if (e.Column is DataGridTextColumn { DisplayIndex: 0 })
                {
                    EditingStartZeit(e);
                }
                else if (e.Column is DataGridTextColumn { DisplayIndex: 1 })
                {
                    EditingDauer(e);
                }
            }

            this.SetFirstCell();
        }

        private void DataGrid_OnBeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            var result = this.CancelEditingByTheFirstCell(sender, e);

            if (result != false)
                return;

            // Only for the new-item placeholder row, and only while the fill height is not
            // editable: the new row is pre-filled. It gets defaults when the provider is empty;
            // otherwise it starts where the last item ends and copies its height and temperature.
            if (e.Row.IsNewItem)
            {
                var newData = e.Row.Item as StatBelastungData;
                var existingData = _belastungsDatenEditingProvider.GetLastItem();

                if (!CanEditTheFüllhöhe && newData is not null)
                {
                    if (existingData is null)
                    {
                        newData.Füllhöhe = Füllstandshöhe ?? 2400;
                        newData.StartAtAsHour = 0;
                        newData.DurationAsHour = 1000;
                        newData.Temperatur = 23;
                    }
                    else
                    {
                        newData.Füllhöhe = existingData.Füllhöhe;
                        // For example, a last item at start 1000 with duration 1000 makes the new
                        // row start at 2000 with a duration of 1000.
                        newData.StartAtAsHour = existingData.StartAtAsHour + existingData.DurationAsHour;
                        newData.DurationAsHour = 1000;
                        newData.Temperatur = existingData.Temperatur;
                    }
                }
            }
        }

        private async void DataGrid_OnRowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            try
            {
                if (e.EditAction != DataGridEditAction.Commit)
                    return;

                if (e.Row.Item is StatBelastungData newData)
                {
                    // The first committed row sets the tank height if none is set yet, using the
                    // row's height or 2400.
                    Füllstandshöhe ??= newData.Füllhöhe ?? 2400;

                    List<StatBelastungData> orderedUpdatedBelastungen;
                    // Id 0 marks a row added in the grid that the provider has not yet taken in.
                    // Existing rows were already updated by the cell-edit handlers.
                    if (newData.Id == 0)
                    {
                        orderedUpdatedBelastungen = _belastungsDatenEditingProvider.AddAndSortData(new () { newData });
                    }
                    else
                    {
                        orderedUpdatedBelastungen = _belastungsDatenEditingProvider.GetAllData();
                    }

                    var column = (sender as DataGrid)?.Columns.SingleOrDefault(m => m.DisplayIndex == 0);
                    // Sorting by the start column waits until the grid has left its add or edit
                    // state, and only then is the chart rebuilt from the provider's ordered list.
                    await SortAsync(column!);

                    CreateChartValues(orderedUpdatedBelastungen);
                    UpdateXAxis(orderedUpdatedBelastungen);
                }
            }
            catch (Exception ex)
            {
                _loggingService.ErrorFormat(GetType(), "{0}: {1}", MethodBase.GetCurrentMethod()?.Name, ex.Message);
            }
            finally
            {
                // Restores the first-cell marking after every row commit, even after an exception.
                SetFirstCell();
            }
        }

        #endregion

        /// <summary>
        /// Passes the change in duration to the provider. For example, 1000 typed as 1200 passes
        /// +200. Rows with Id 0 and changes under 0.001 h are ignored. The text is parsed with the
        /// current culture before the Id check.
        /// </summary>
        private void EditingDauer(DataGridCellEditEndingEventArgs e)
        {
            var editedData = (StatBelastungData)e.Row.Item;

            var oldDuration = editedData.DurationAsHour;
            if (!double.TryParse(((TextBox)e.EditingElement).Text, out var changedValue))
                return;

            if (editedData.Id == 0)
                return;

            if (Math.Abs(oldDuration - changedValue) > 0.001)
            {
                _belastungsDatenEditingProvider.UpdateStartTimesByDurationChanging(editedData, changedValue - oldDuration);
            }
        }

        private void EditingStartZeit(DataGridCellEditEndingEventArgs e)
        {
            var editedData = (StatBelastungData)e.Row.Item;

            // The first row's start time cannot change. Cancelling here backs up
            // CancelEditingByTheFirstCell, which locks only Id 1.
            if (BelastungsDatenCollection.IndexOf(editedData) == 0)
            {
                e.Cancel = true;
                return;
            }

            if (editedData.Id == 0)
                return;

            var start = editedData.StartAtAsHour;
            var editedStart = ((TextBox)e.EditingElement).Text;

            // The old start is compared as text formatted with the current culture. On a
            // difference, the shift (typed value minus old value) goes to the provider, e.g. 1000
            // to 1100 passes +100.
            if (!start.ToString().Equals(editedStart))
            {
                if (!double.TryParse(editedStart, out var typedStart))
                    return;

                _belastungsDatenEditingProvider.UpdateStartTimesFromCurrent(editedData, typedStart - start);
            }
        }

        private void RegisterForCollectionActions()
        {
            // New rows (Id 0) may always be removed. Stored rows may be removed only when they are
            // not first in the provider, so the schedule keeps its first segment.
            BelastungsDatenCollection.OnCanRemove += item => item.Id == 0 || _belastungsDatenEditingProvider.GetIndexOf(item) > 0;
            BelastungsDatenCollection.OnRemoveIt += item => { RemoveIt(item); };
        }

        /// <summary>
        /// Only rows the provider holds at index above 0 are removed from the schedule; the chart
        /// and axis are then rebuilt from the list the provider returns.
        /// </summary>
        private void RemoveIt(StatBelastungData item)
        {
            if (_belastungsDatenEditingProvider.GetIndexOf(item) > 0)
            {
                var updatedList = _belastungsDatenEditingProvider.RemoveData_UpdateStartTimes(item);
                CreateChartValues(updatedList);
                UpdateXAxis(updatedList);
            }
        }

        /// <summary>
        /// Styles the cell at row 0, column 0, the locked first start time. Does nothing when that
        /// cell is not realized, so it is called again after edits, selection changes and new rows.
        /// </summary>
        private void SetFirstCell()
        {
            var cell = DataGridHelper.GetCell(DataGrid, 0, 0);
            if (cell == null) return;

            cell.Background = _firstCellBackground;
            cell.FontStyle = _firstCellFontStyle;
        }

        private void SetVisiblityColumnFüllhöhe(bool hideTheColumn)
        {
            if (!hideTheColumn)
                return;

            var column = DataGrid.Columns.FirstOrDefault(c => c == ColumnFüllhöhe);

            if (column is not null)
                column.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// A thread-pool task polls the grid's default view until it is neither adding nor editing.
        /// The sort itself runs as a continuation on the caller's synchronization context, so this
        /// must be called from the UI thread.
        /// </summary>
        private Task SortAsync(DataGridColumn column)
        {
            return Task.Run(() =>
            {
                IEditableCollectionView view;
                do
                {
                    view = CollectionViewSource.GetDefaultView(DataGrid.Items) as IEditableCollectionView;
                }
                while (view.IsAddingNew || view.IsEditingItem);

            })
            .ContinueWith(t => SortColumn(DataGrid, column, ListSortDirection.Ascending),
            TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Replaces any existing sort with one on the column's SortMemberPath, clears the sort
        /// arrows on the other columns, shows the arrow on this one, and refreshes the items.
        /// </summary>
        private void SortColumn(DataGrid dataGrid, DataGridColumn column, ListSortDirection direction)
        {
            if (column != null)
            {
                dataGrid.Items.SortDescriptions.Clear();
                dataGrid.Items.SortDescriptions.Add(new SortDescription(column.SortMemberPath, direction));

                foreach (var col in dataGrid.Columns)
                    col.SortDirection = null;

                column.SortDirection = direction;

                dataGrid.Items.Refresh();
            }
        }

        #region RegisterEvents ...

        private void UnRegisterForCollectionActions()
        {
            BelastungsDatenCollection.OnCanRemove -= item => true;
            BelastungsDatenCollection.OnRemoveIt -= item => { };
        }
        #endregion

        /// <summary>
        /// Replaces the single X axis in the bound collection with one built for the current data.
        /// </summary>
        private void UpdateXAxis(List<StatBelastungData> data)
        {
            _axesCollection.Clear();
            _axesCollection.Add(CreateXAxis(data)!);
        }

        private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetFirstCell();
        }

        private void DataGrid_InitializingNewItem(object sender, InitializingNewItemEventArgs e)
        {
            SetFirstCell();
        }
    }
}
