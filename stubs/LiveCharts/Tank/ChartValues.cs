/*
 * Stand-in for LiveCharts' core types (LiveCharts, LiveCharts.Defaults): observable value lists
 * that a chart draws, the clicked point, a series list and a time/value point. Each value is mapped
 * to chart coordinates by ChartPoint.From.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;

namespace LiveCharts
{
    public interface IChartValues : IEnumerable
    {
    }

    public partial class ChartValues<T> : ObservableCollection<T>, IChartValues
    {
    }

    public interface ISeriesView
    {
        IChartValues Values { get; set; }
    }

    public partial class SeriesCollection : ObservableCollection<ISeriesView>
    {
    }

    public delegate void DataClickHandler(object sender, ChartPoint chartPoint);

    public partial class ChartPoint
    {
        public double X { get; set; }
        public double Y { get; set; }
        public object Instance { get; set; }

        /// <summary>
        /// A DateTimePoint lies at its ticks, a plain number at its index in the list.
        /// </summary>
        public static ChartPoint From(object value, int index)
        {
            if (value is Defaults.DateTimePoint dateTimePoint)
                return new ChartPoint { X = dateTimePoint.DateTime.Ticks, Y = dateTimePoint.Value, Instance = value };
            return new ChartPoint { X = index, Y = Convert.ToDouble(value), Instance = value };
        }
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
