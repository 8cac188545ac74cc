/*
 * Stand-in for the Visiblox chart control: line series on linear axes, drawn as plain lines with
 * optional point markers, axis titles, value ticks and a legend.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Visiblox.Charts.Primitives;

namespace Visiblox.Charts.Primitives
{
    public enum ShapeType
    {
        Circle,
        Rectangle
    }
}

namespace Visiblox.Charts
{
    public partial interface IAxis
    {
        string Title { get; set; }
    }

    public partial class LinearAxis : IAxis
    {
        public string Title { get; set; }

        public Style TitleStyle { get; set; }
    }

    public partial class LineSeries
    {
        public IDataSeries DataSeries { get; set; }

        public bool ShowPoints { get; set; }

        public ShapeType PointShape { get; set; }

        public double PointSize { get; set; } = 5;

        public double LineStrokeThickness { get; set; } = 1.5;

        public Brush LineStroke { get; set; }

        public ControlTemplate LegendItemTemplate { get; set; }
    }

    public partial class Chart : Control
    {
        private static readonly Brush[] Palette = { Brushes.SteelBlue, Brushes.OrangeRed, Brushes.ForestGreen, Brushes.DarkViolet, Brushes.Goldenrod, Brushes.Teal };

        public Chart()
        {
            Series.CollectionChanged += (s, e) => InvalidateVisual();
            MinHeight = 100;
            MinWidth = 100;
        }

        public ObservableCollection<LineSeries> Series { get; } = new ObservableCollection<LineSeries>();

        public IAxis XAxis { get; set; } = new LinearAxis();

        public IAxis YAxis { get; set; } = new LinearAxis();

        public string Title { get; set; }

        public string LegendTitle { get; set; }

        public Visibility LegendVisibility { get; set; } = Visibility.Visible;

        /// <summary>Redraws the chart.</summary>
        public void DoInvalidate() => InvalidateVisual();

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            dc.DrawRectangle(Background ?? Brushes.White, null, new Rect(0, 0, ActualWidth, ActualHeight));
            var series = Series.Where(s => s.DataSeries != null).Select(s => (s, points: s.DataSeries.GetPoints().Where(p => !double.IsNaN(p.X) && !double.IsNaN(p.Y)).ToList())).ToList();
            var all = series.SelectMany(x => x.points).ToList();
            const double left = 60, bottom = 40, top = 20;
            double right = LegendVisibility == Visibility.Visible && series.Count > 0 ? 160 : 20;
            var plot = new Rect(left, top, Math.Max(1, ActualWidth - left - right), Math.Max(1, ActualHeight - top - bottom));
            var axisPen = new Pen(Brushes.Black, 1);
            dc.DrawLine(axisPen, plot.BottomLeft, plot.BottomRight);
            dc.DrawLine(axisPen, plot.BottomLeft, plot.TopLeft);
            double dpi = VisualTreeHelper.GetDpi(this).PixelsPerDip;
            if (XAxis?.Title != null) DrawText(dc, XAxis.Title, new Point(plot.Left + plot.Width / 2, ActualHeight - 16), dpi, true);
            if (YAxis?.Title != null) DrawText(dc, YAxis.Title, new Point(4, 2), dpi, false);
            if (all.Count == 0) return;
            double minX = all.Min(p => p.X), maxX = all.Max(p => p.X), minY = all.Min(p => p.Y), maxY = all.Max(p => p.Y);
            if (maxX == minX) { minX -= 1; maxX += 1; }
            if (maxY == minY) { minY -= 1; maxY += 1; }
            Point Map(Point p) => new Point(plot.Left + (p.X - minX) / (maxX - minX) * plot.Width, plot.Bottom - (p.Y - minY) / (maxY - minY) * plot.Height);
            for (int i = 0; i <= 4; i++)
            {
                double x = minX + (maxX - minX) * i / 4, y = minY + (maxY - minY) * i / 4;
                DrawText(dc, x.ToString("G4", CultureInfo.CurrentCulture), new Point(plot.Left + plot.Width * i / 4, plot.Bottom + 4), dpi, true);
                DrawText(dc, y.ToString("G4", CultureInfo.CurrentCulture), new Point(4, plot.Bottom - plot.Height * i / 4 - 8), dpi, false);
            }
            int index = 0;
            foreach (var (s, points) in series)
            {
                var brush = s.LineStroke ?? Palette[index % Palette.Length];
                var pen = new Pen(brush, s.LineStrokeThickness);
                for (int i = 1; i < points.Count; i++) dc.DrawLine(pen, Map(points[i - 1]), Map(points[i]));
                if (s.ShowPoints)
                {
                    foreach (var p in points.Select(Map))
                    {
                        if (s.PointShape == ShapeType.Circle) dc.DrawEllipse(brush, null, p, s.PointSize / 2, s.PointSize / 2);
                        else dc.DrawRectangle(brush, null, new Rect(p.X - s.PointSize / 2, p.Y - s.PointSize / 2, s.PointSize, s.PointSize));
                    }
                }
                if (LegendVisibility == Visibility.Visible)
                {
                    double ly = top + 20 + index * 18;
                    dc.DrawLine(pen, new Point(plot.Right + 10, ly + 8), new Point(plot.Right + 30, ly + 8));
                    DrawText(dc, s.DataSeries.Title ?? string.Empty, new Point(plot.Right + 34, ly), dpi, false);
                }
                index++;
            }
            if (LegendVisibility == Visibility.Visible && LegendTitle != null) DrawText(dc, LegendTitle, new Point(plot.Right + 10, top), dpi, false);
        }

        private void DrawText(DrawingContext dc, string text, Point at, double pixelsPerDip, bool centered)
        {
            var formatted = new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Segoe UI"), 11, Foreground ?? Brushes.Black, pixelsPerDip);
            dc.DrawText(formatted, centered ? new Point(at.X - formatted.Width / 2, at.Y) : at);
        }
    }
}
