/*
 * Stand-in for the Visiblox charts data model: data points, plain and bindable data series.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Visiblox.Charts
{
    public partial class DataPoint<TX, TY>
    {
        public DataPoint()
        {
        }

        public DataPoint(TX x, TY y)
        {
            X = x;
            Y = y;
        }

        public TX X { get; set; }

        public TY Y { get; set; }
    }

    public partial interface IDataSeries
    {
        string Title { get; set; }

        /// <summary>The points as (x, y) pairs in their order.</summary>
        IEnumerable<Point> GetPoints();
    }

    public partial class DataSeries<TX, TY> : List<DataPoint<TX, TY>>, IDataSeries
    {
        public DataSeries()
        {
        }

        public DataSeries(IEnumerable<DataPoint<TX, TY>> points) : base(points)
        {
        }

        public string Title { get; set; }

        public IEnumerable<Point> GetPoints() => this.Select(p => new Point(Convert.ToDouble(p.X), Convert.ToDouble(p.Y)));
    }

    /// <summary>A series whose points are read from the items of ItemsSource through two bindings.</summary>
    public partial class BindableDataSeries : IDataSeries
    {
        public IEnumerable ItemsSource { get; set; }

        public Binding XValueBinding { get; set; }

        public Binding YValueBinding { get; set; }

        public string Title { get; set; }

        public IEnumerable<Point> GetPoints()
        {
            if (ItemsSource == null) yield break;
            foreach (var item in ItemsSource)
            {
                yield return new Point(Read(item, XValueBinding), Read(item, YValueBinding));
            }
        }

        private static double Read(object item, Binding binding)
        {
            var path = binding?.Path?.Path;
            if (string.IsNullOrEmpty(path)) return Convert.ToDouble(item);
            object value = item;
            foreach (var name in path.Split('.'))
            {
                value = value?.GetType().GetProperty(name)?.GetValue(value);
            }
            return value == null ? double.NaN : Convert.ToDouble(value);
        }
    }
}
