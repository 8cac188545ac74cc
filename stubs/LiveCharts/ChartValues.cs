/*
 * Stand-in for the LiveCharts core: observable chart values, series collection, the clicked
 * chart point and the date-time point.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LiveCharts
{
    public enum AxisPosition
    {
        LeftBottom,
        RightTop
    }

    /// <summary>Values of a series; changes are observed by the chart.</summary>
    public partial class ChartValues<T> : ObservableCollection<T>
    {
        public ChartValues()
        {
        }

        public ChartValues(IEnumerable<T> values) : base(values)
        {
        }

        public void AddRange(IEnumerable<T> values)
        {
            foreach (var value in values) Add(value);
        }
    }

    public partial class SeriesCollection : ObservableCollection<object>
    {
    }

    /// <summary>A point of a series in chart coordinates, as given to click handlers.</summary>
    public partial class ChartPoint
    {
        public double X { get; set; }

        public double Y { get; set; }

        public object Instance { get; set; }
    }
}

namespace LiveCharts.Defaults
{
    public partial class DateTimePoint
    {
        public DateTimePoint()
        {
        }

        public DateTimePoint(DateTime dateTime, double value)
        {
            DateTime = dateTime;
            Value = value;
        }

        public DateTime DateTime { get; set; }

        public double Value { get; set; }
    }
}
