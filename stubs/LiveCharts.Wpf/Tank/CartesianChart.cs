/*
 * Stand-in for LiveCharts.Wpf's cartesian chart: draws each line series as a polyline over a time
 * axis (X) and up to two value axes (Y, the second on the right), with separator lines and labels
 * from the axes' formatters; a click near a point raises DataClick with that point.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace LiveCharts.Wpf
{
    public enum AxisPosition
    {
        LeftBottom,
        RightTop
    }

    public partial class Separator
    {
        public double Step { get; set; } = double.NaN;
        public Brush Stroke { get; set; } = new SolidColorBrush(Color.FromArgb(60, 0, 0, 0));
    }

    public partial class Axis
    {
        public string Title { get; set; }
        public Func<double, string> LabelFormatter { get; set; }
        public Separator Separator { get; set; } = new Separator();
        public Brush Foreground { get; set; } = Brushes.Black;
        public double FontSize { get; set; } = 12;
        public AxisPosition Position { get; set; }
    }

    public partial class AxesCollection : ObservableCollection<Axis>
    {
    }

    public partial class LineSeries : FrameworkElement, ISeriesView
    {
        public static readonly DependencyProperty ValuesProperty = DependencyProperty.Register(
            nameof(Values), typeof(IChartValues), typeof(LineSeries), new PropertyMetadata(null, (d, e) => ((LineSeries)d).ValuesChanged?.Invoke()));

        public IChartValues Values
        {
            get => (IChartValues)GetValue(ValuesProperty);
            set => SetValue(ValuesProperty, value);
        }

        public double LineSmoothness { get; set; }
        public int ScalesYAt { get; set; }
        public Brush Stroke { get; set; }

        internal Action ValuesChanged;
    }

    public partial class CartesianChart : FrameworkElement
    {
        private const double Left = 60, Right = 60, Top = 10, Bottom = 50;
        private static readonly Brush[] DefaultStrokes = { Brushes.SteelBlue, Brushes.Crimson, Brushes.DarkGreen };

        public static readonly DependencyProperty AxisXProperty = DependencyProperty.Register(
            nameof(AxisX), typeof(AxesCollection), typeof(CartesianChart), new PropertyMetadata(null, OnCollectionPropertyChanged));
        public static readonly DependencyProperty AxisYProperty = DependencyProperty.Register(
            nameof(AxisY), typeof(AxesCollection), typeof(CartesianChart), new PropertyMetadata(null, OnCollectionPropertyChanged));
        public static readonly DependencyProperty SeriesProperty = DependencyProperty.Register(
            nameof(Series), typeof(SeriesCollection), typeof(CartesianChart), new PropertyMetadata(null, OnCollectionPropertyChanged));

        private readonly List<FrameworkElement> _logicalSeries = new List<FrameworkElement>();

        public CartesianChart()
        {
            SetCurrentValue(AxisXProperty, new AxesCollection());
            SetCurrentValue(AxisYProperty, new AxesCollection());
            SetCurrentValue(SeriesProperty, new SeriesCollection());
        }

        public event DataClickHandler DataClick;

        public AxesCollection AxisX { get => (AxesCollection)GetValue(AxisXProperty); set => SetValue(AxisXProperty, value); }
        public AxesCollection AxisY { get => (AxesCollection)GetValue(AxisYProperty); set => SetValue(AxisYProperty, value); }
        public SeriesCollection Series { get => (SeriesCollection)GetValue(SeriesProperty); set => SetValue(SeriesProperty, value); }

        protected override IEnumerator LogicalChildren => _logicalSeries.GetEnumerator();

        private static void OnCollectionPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var chart = (CartesianChart)d;
            if (e.OldValue is INotifyCollectionChanged oldCollection)
                oldCollection.CollectionChanged -= chart.OnCollectionChanged;
            if (e.NewValue is INotifyCollectionChanged newCollection)
                newCollection.CollectionChanged += chart.OnCollectionChanged;
            chart.OnCollectionChanged(null, null);
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Series join the logical tree so that their bindings see the chart's DataContext.
            foreach (var old in _logicalSeries.ToList().Where(s => Series?.Contains(s as ISeriesView) != true))
            {
                RemoveLogicalChild(old);
                _logicalSeries.Remove(old);
            }
            foreach (var series in Series?.OfType<LineSeries>() ?? Enumerable.Empty<LineSeries>())
            {
                if (_logicalSeries.Contains(series)) continue;
                _logicalSeries.Add(series);
                AddLogicalChild(series);
                INotifyCollectionChanged observed = null;
                series.ValuesChanged = () =>
                {
                    if (observed != null) observed.CollectionChanged -= OnValuesChanged;
                    observed = series.Values as INotifyCollectionChanged;
                    if (observed != null) observed.CollectionChanged += OnValuesChanged;
                    InvalidateVisual();
                };
                series.ValuesChanged();
            }
            InvalidateVisual();
        }

        private void OnValuesChanged(object sender, NotifyCollectionChangedEventArgs e) => InvalidateVisual();

        private List<(LineSeries Series, List<ChartPoint> Points)> GetPoints()
        {
            return Series?.OfType<LineSeries>()
                .Select(s => (s, (s.Values?.Cast<object>() ?? Enumerable.Empty<object>()).Select((v, i) => ChartPoint.From(v, i)).ToList()))
                .ToList() ?? new List<(LineSeries, List<ChartPoint>)>();
        }

        private static (double Min, double Max) Range(IEnumerable<double> values)
        {
            var list = values.ToList();
            if (!list.Any()) return (0, 1);
            double min = list.Min(), max = list.Max();
            if (max - min < 1e-9) { min -= 1; max += 1; }
            return (min, max);
        }

        private Rect PlotArea => new Rect(Left, Top, Math.Max(1, ActualWidth - Left - Right), Math.Max(1, ActualHeight - Top - Bottom));

        private Func<ChartPoint, Point> CreateMapper(List<(LineSeries Series, List<ChartPoint> Points)> all, int yAxis)
        {
            var area = PlotArea;
            var x = Range(all.SelectMany(p => p.Points).Select(p => p.X));
            var y = Range(all.Where(p => p.Series.ScalesYAt == yAxis).SelectMany(p => p.Points).Select(p => p.Y));
            y = (Math.Min(0, y.Min), y.Max * 1.1);
            return p => new Point(area.Left + (p.X - x.Min) / (x.Max - x.Min) * area.Width,
                                  area.Bottom - (p.Y - y.Min) / (y.Max - y.Min) * area.Height);
        }

        protected override void OnRender(DrawingContext dc)
        {
            var area = PlotArea;
            dc.DrawRectangle(Brushes.Transparent, new Pen(Brushes.Gray, 1), area);
            var all = GetPoints();
            var points = all.SelectMany(p => p.Points).ToList();
            if (!points.Any()) return;

            var pixelsPerDip = VisualTreeHelper.GetDpi(this).PixelsPerDip;
            FormattedText Text(string s, Brush brush, double size) =>
                new FormattedText(s ?? string.Empty, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Segoe UI"), size, brush ?? Brushes.Black, pixelsPerDip);

            // X axis: separators every Step (or ten steps), labelled by the formatter
            var xAxis = AxisX?.FirstOrDefault() ?? new Axis();
            var xRange = Range(points.Select(p => p.X));
            var step = double.IsNaN(xAxis.Separator?.Step ?? double.NaN) || xAxis.Separator.Step <= 0 ? (xRange.Max - xRange.Min) / 10 : xAxis.Separator.Step;
            var map0 = CreateMapper(all, 0);
            var separatorPen = new Pen(xAxis.Separator?.Stroke ?? Brushes.LightGray, 1);
            for (double vx = xRange.Min; vx <= xRange.Max + step / 2 && step > 0; vx += step)
            {
                var px = map0(new ChartPoint { X = vx, Y = 0 }).X;
                dc.DrawLine(separatorPen, new Point(px, area.Top), new Point(px, area.Bottom));
                var label = Text(xAxis.LabelFormatter?.Invoke(vx) ?? vx.ToString("N0"), xAxis.Foreground, 11);
                dc.DrawText(label, new Point(px - label.Width / 2, area.Bottom + 2));
            }
            if (!string.IsNullOrEmpty(xAxis.Title))
            {
                var title = Text(xAxis.Title, xAxis.Foreground, xAxis.FontSize);
                dc.DrawText(title, new Point(area.Left + (area.Width - title.Width) / 2, area.Bottom + 20));
            }

            // Y axes: five labels on the left (first axis) or right (second axis)
            for (int yAxis = 0; yAxis < 2; yAxis++)
            {
                var scaled = all.Where(p => p.Series.ScalesYAt == yAxis).SelectMany(p => p.Points).ToList();
                if (!scaled.Any()) continue;
                var axis = AxisY != null && AxisY.Count > yAxis ? AxisY[yAxis] : new Axis();
                var map = CreateMapper(all, yAxis);
                var yRange = Range(scaled.Select(p => p.Y));
                double yMin = Math.Min(0, yRange.Min), yMax = yRange.Max * 1.1;
                for (int i = 0; i <= 4; i++)
                {
                    double vy = yMin + (yMax - yMin) * i / 4;
                    var py = map(new ChartPoint { X = xRange.Min, Y = vy }).Y;
                    var label = Text(axis.LabelFormatter?.Invoke(vy) ?? vy.ToString("N0"), axis.Foreground, 11);
                    dc.DrawText(label, new Point(yAxis == 0 ? area.Left - label.Width - 4 : area.Right + 4, py - label.Height / 2));
                }
            }

            // the series as polylines
            for (int s = 0; s < all.Count; s++)
            {
                var map = CreateMapper(all, all[s].Series.ScalesYAt);
                var pen = new Pen(all[s].Series.Stroke ?? DefaultStrokes[s % DefaultStrokes.Length], 2);
                var mapped = all[s].Points.Select(map).ToList();
                for (int i = 1; i < mapped.Count; i++)
                    dc.DrawLine(pen, mapped[i - 1], mapped[i]);
                foreach (var p in mapped)
                    dc.DrawEllipse(pen.Brush, null, p, 3, 3);
            }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            var click = e.GetPosition(this);
            var all = GetPoints();
            var nearest = all.SelectMany(s => s.Points.Select(p => (Point: p, Distance: (CreateMapper(all, s.Series.ScalesYAt)(p) - click).Length)))
                .OrderBy(p => p.Distance).FirstOrDefault();
            if (nearest.Point != null && nearest.Distance <= 10)
                DataClick?.Invoke(this, nearest.Point);
        }
    }
}
