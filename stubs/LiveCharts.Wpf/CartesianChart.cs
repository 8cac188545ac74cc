/*
 * Stand-in for LiveCharts.Wpf: a cartesian chart that draws its line series as plain polylines
 * on linear axes (date-time points use their ticks as X), with one Y scale per Y axis, axis
 * titles, labels and separators, and a DataClick event for the point nearest to a click.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using LiveCharts.Defaults;

namespace LiveCharts.Wpf
{
    public delegate void DataClickHandler(object sender, ChartPoint chartPoint);

    public partial class Separator : FrameworkElement
    {
        public double Step { get; set; } = double.NaN;

        public Brush Stroke { get; set; }
    }

    public partial class Axis : FrameworkElement
    {
        public string Title { get; set; }

        public AxisPosition Position { get; set; }

        public Func<double, string> LabelFormatter { get; set; }

        public Separator Separator { get; set; }

        public Brush Foreground { get; set; } = Brushes.Black;

        public double FontSize { get; set; } = 11;
    }

    public partial class AxesCollection : ObservableCollection<Axis>
    {
    }

    public partial class LineSeries : FrameworkElement
    {
        public static readonly DependencyProperty ValuesProperty = DependencyProperty.Register(nameof(Values), typeof(IEnumerable), typeof(LineSeries),
            new PropertyMetadata(null, (d, e) => ((LineSeries)d).OnValuesChanged(e.OldValue, e.NewValue)));

        public IEnumerable Values
        {
            get => (IEnumerable)GetValue(ValuesProperty);
            set => SetValue(ValuesProperty, value);
        }

        /// <summary>
        /// Ignored in this stub: segments are always straight lines, while LiveCharts uses this
        /// value to curve the line.
        /// </summary>
        public double LineSmoothness { get; set; }

        public int ScalesYAt { get; set; }

        internal event EventHandler Changed;

        internal Point[] GetPoints()
        {
            if (Values == null) return Array.Empty<Point>();
            int i = 0;
            return Values.Cast<object>().Select(v => v switch
            {
                DateTimePoint d => new Point(d.DateTime.Ticks, d.Value),
                ChartPoint c => new Point(c.X, c.Y),
                _ => new Point(i++, Convert.ToDouble(v, CultureInfo.InvariantCulture))
            }).ToArray();
        }

        private void OnValuesChanged(object oldValue, object newValue)
        {
            if (oldValue is INotifyCollectionChanged oldCollection) oldCollection.CollectionChanged -= OnCollectionChanged;
            if (newValue is INotifyCollectionChanged newCollection) newCollection.CollectionChanged += OnCollectionChanged;
            Changed?.Invoke(this, EventArgs.Empty);
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Changed?.Invoke(this, EventArgs.Empty);
    }

    public partial class CartesianChart : FrameworkElement
    {
        public static readonly DependencyProperty AxisXProperty = DependencyProperty.Register(nameof(AxisX), typeof(AxesCollection), typeof(CartesianChart),
            new PropertyMetadata(null, (d, e) => ((CartesianChart)d).OnAxesChanged(e.OldValue, e.NewValue)));

        private static readonly Brush[] Palette = { Brushes.SteelBlue, Brushes.OrangeRed, Brushes.ForestGreen, Brushes.DarkViolet };
        private const double Margin_ = 50;

        public CartesianChart()
        {
            Series.CollectionChanged += (s, e) => OnChildrenChanged(e);
            AxisY.CollectionChanged += (s, e) => OnChildrenChanged(e);
            MouseLeftButtonUp += OnClick;
        }

        public event DataClickHandler DataClick;

        public ObservableCollection<LineSeries> Series { get; } = new ObservableCollection<LineSeries>();

        public AxesCollection AxisX
        {
            get => (AxesCollection)GetValue(AxisXProperty);
            set => SetValue(AxisXProperty, value);
        }

        public AxesCollection AxisY { get; } = new AxesCollection();

        protected override IEnumerator LogicalChildren => Series.Cast<object>().Concat(AxisY).GetEnumerator();

        private void OnChildrenChanged(NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null) foreach (FrameworkElement item in e.OldItems) { RemoveLogicalChild(item); if (item is LineSeries s) s.Changed -= OnSeriesChanged; }
            if (e.NewItems != null) foreach (FrameworkElement item in e.NewItems) { AddLogicalChild(item); if (item is LineSeries s) s.Changed += OnSeriesChanged; }
            InvalidateVisual();
        }

        private void OnSeriesChanged(object sender, EventArgs e) => Dispatcher.BeginInvoke(new Action(InvalidateVisual));

        private void OnAxesChanged(object oldValue, object newValue)
        {
            if (oldValue is AxesCollection oldAxes) oldAxes.CollectionChanged -= OnAxisCollectionChanged;
            if (newValue is AxesCollection newAxes) newAxes.CollectionChanged += OnAxisCollectionChanged;
            InvalidateVisual();
        }

        private void OnAxisCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => InvalidateVisual();

        private Rect PlotArea => new Rect(Margin_, 10, Math.Max(1, ActualWidth - 2 * Margin_), Math.Max(1, ActualHeight - Margin_ - 10));

        private (double min, double max) XRange()
        {
            var xs = Series.SelectMany(s => s.GetPoints()).Select(p => p.X).ToList();
            if (xs.Count == 0) return (0, 1);
            double min = xs.Min(), max = xs.Max();
            return max > min ? (min, max) : (min - 1, max + 1);
        }

        private (double min, double max) YRange(int axis)
        {
            var ys = Series.Where(s => s.ScalesYAt == axis).SelectMany(s => s.GetPoints()).Select(p => p.Y).ToList();
            if (ys.Count == 0) return (0, 1);
            double min = Math.Min(0, ys.Min()), max = ys.Max();
            return max > min ? (min, max) : (min - 1, max + 1);
        }

        private Point Map(Point p, (double min, double max) x, (double min, double max) y, Rect plot) =>
            new Point(plot.Left + (p.X - x.min) / (x.max - x.min) * plot.Width, plot.Bottom - (p.Y - y.min) / (y.max - y.min) * plot.Height);

        protected override void OnRender(DrawingContext dc)
        {
            var plot = PlotArea;
            dc.DrawRectangle(Brushes.Transparent, null, new Rect(0, 0, ActualWidth, ActualHeight));
            var x = XRange();
            // Only the first X axis is used; LiveCharts can map series to further X axes.
            var xAxis = AxisX?.FirstOrDefault();
            double dpi = VisualTreeHelper.GetDpi(this).PixelsPerDip;
            var axisPen = new Pen(Brushes.Black, 1);
            dc.DrawLine(axisPen, plot.BottomLeft, plot.BottomRight);
            double step = xAxis?.Separator != null && !double.IsNaN(xAxis.Separator.Step) && xAxis.Separator.Step > 0 ? xAxis.Separator.Step : (x.max - x.min) / 5;
            var separatorPen = new Pen(xAxis?.Separator?.Stroke ?? Brushes.LightGray, 1);
            for (double v = x.min; v <= x.max + step / 1000 && step > 0; v += step)
            {
                double px = plot.Left + (v - x.min) / (x.max - x.min) * plot.Width;
                dc.DrawLine(separatorPen, new Point(px, plot.Top), new Point(px, plot.Bottom));
                string label = xAxis?.LabelFormatter != null ? xAxis.LabelFormatter(v) : v.ToString("G4", CultureInfo.CurrentCulture);
                DrawText(dc, label, new Point(px, plot.Bottom + 2), dpi, true, xAxis?.Foreground, 11);
            }
            if (xAxis?.Title != null) DrawText(dc, xAxis.Title, new Point(plot.Left + plot.Width / 2, plot.Bottom + 20), dpi, true, xAxis.Foreground, xAxis.FontSize);
            int axisCount = Math.Max(1, AxisY.Count);
            for (int a = 0; a < axisCount; a++)
            {
                var y = YRange(a);
                bool right = a < AxisY.Count && AxisY[a].Position == AxisPosition.RightTop;
                double ax = right ? plot.Right : plot.Left;
                dc.DrawLine(axisPen, new Point(ax, plot.Top), new Point(ax, plot.Bottom));
                for (int i = 0; i <= 4; i++)
                {
                    double v = y.min + (y.max - y.min) * i / 4;
                    // Y labels here always show G4 numbers in black at size 11, and Y axes draw no
                    // title or separators; LiveCharts applies the axis' LabelFormatter,
                    // Foreground, FontSize, Title and Separator to Y axes too.
                    DrawText(dc, v.ToString("G4", CultureInfo.CurrentCulture), new Point(right ? ax + 4 : 2, plot.Bottom - plot.Height * i / 4 - 7), dpi, false, null, 11);
                }
            }
            int index = 0;
            foreach (var series in Series)
            {
                var points = series.GetPoints();
                var y = YRange(series.ScalesYAt);
                var pen = new Pen(Palette[index++ % Palette.Length], 2);
                for (int i = 1; i < points.Length; i++) dc.DrawLine(pen, Map(points[i - 1], x, y, plot), Map(points[i], x, y, plot));
            }
        }

        private void OnClick(object sender, MouseButtonEventArgs e)
        {
            var plot = PlotArea;
            var x = XRange();
            var click = e.GetPosition(this);
            ChartPoint nearest = null;
            double best = 10;
            foreach (var series in Series)
            {
                var y = YRange(series.ScalesYAt);
                foreach (var p in series.GetPoints())
                {
                    var m = Map(p, x, y, plot);
                    double distance = (m - click).Length;
                    if (distance < best)
                    {
                        best = distance;
                        // Instance stays null and X and Y are chart coordinates, ticks for
                        // date-time points, whereas LiveCharts' ChartPoint carries the original
                        // value in Instance.
                        nearest = new ChartPoint { X = p.X, Y = p.Y };
                    }
                }
            }
            if (nearest != null) DataClick?.Invoke(this, nearest);
        }

        private void DrawText(DrawingContext dc, string text, Point at, double pixelsPerDip, bool centered, Brush brush, double size)
        {
            var formatted = new FormattedText(text ?? string.Empty, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Segoe UI"), size, brush ?? Brushes.Black, pixelsPerDip);
            dc.DrawText(formatted, centered ? new Point(at.X - formatted.Width / 2, at.Y) : at);
        }
    }
}
