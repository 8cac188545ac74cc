/*
 * Keeps an in-memory list of chart series, each pairing an x parameter with a y result, a brush
 * and its data points. Callers add or refresh a series with InsertOrUpdateChart, drop series by
 * result with RemoveChart, or clear all. Both returning methods hand back the provider's own list
 * rather than a copy, or null after a logged exception. PropertyChart gives Y extremes, with
 * defaults for an empty series.
 */
using Telvibex.LoggingService;
using Telvibex.PrismServices;
using VelvaTra.Snap.Domain.Graphics;
using VelvaTra.Snap.Ui.UiDomain;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Media;
using Visiblox.Charts;
using Brush = System.Windows.Media.Brush;

namespace VelvaTra.Snap.Ui.Provider.Charts
{
    public class ChartsProvider
    {
        private readonly ILoggingService _loggingService;
        private List<PropertyChart> _propertyCharts = new List<PropertyChart>();

        public ChartsProvider()
        {
            _loggingService = PrismServiceManager.Instance.Resolve<ILoggingService>();
        }

        public List<PropertyChart> InsertOrUpdateChart(XParameterItem xParameterItem, YResultItem yResultItem, Brush brushOfResult, List<DataPoint<double, double>> dataPoints)
        {
            try
            {
                // A missing x parameter name or a blank result text leaves the list unchanged. A
                // null yResultItem is not guarded and ends in the catch below, which returns null.
                if (String.IsNullOrWhiteSpace(xParameterItem?.NameOf) || String.IsNullOrWhiteSpace(yResultItem.KlarText))
                    return _propertyCharts;

                // SingleOrDefault throws if two entries match, which also lands in the catch.
                var chart = _propertyCharts.SingleOrDefault(m => m.XParameterItem.NameOf == xParameterItem.NameOf && m.YResultItem == yResultItem);
                if (chart == null)
                {
                    chart = new PropertyChart() { XParameterItem = xParameterItem, YResultItem = yResultItem, BrushOfResult = brushOfResult };
                    _propertyCharts.Add(chart);
                }

                // Data points are replaced as a whole on both new and existing entries. An
                // existing entry keeps its original brush.
                chart.DataPoints = dataPoints;

                return _propertyCharts;
            }
            catch (Exception e)
            {
                // After logging, callers get null instead of the list and must handle that case.
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + e.Message);
                return null;
            }
        }

        public void RemoveAllCharts()
        {
            _propertyCharts?.Clear();
        }

        public List<PropertyChart> RemoveChart(YResultItem resultItem)
        {
            try
            {
                // Matching is by result Name alone, so every series for that result is removed,
                // whatever its x parameter.
                _propertyCharts.RemoveAll(m => m.YResultItem.Name == resultItem.Name);

                return _propertyCharts;
            }
            catch (Exception e)
            {
                _loggingService?.ErrorFormat(GetType(), MethodBase.GetCurrentMethod()?.Name + ": " + e.Message);
                return null;
            }
        }
    }


    public class PropertyChart
    {
        public Brush BrushOfResult { get; set; }
        public List<DataPoint<double, double>> DataPoints { get; set; }
        public XParameterItem XParameterItem { get; set; }
        public YResultItem YResultItem { get; set; }

        public PropertyChart()
        {
            DataPoints = new List<DataPoint<double, double>>();
        }

        public double GetMaxY()
        {
            // Together with GetMinY's 0, an empty series yields the range 0 to 1 instead of a zero
            // span.
            if (!DataPoints.Any())
                return 1;

            return DataPoints.Max(x => x.Y);
        }

        public double GetMinY()
        {
            if (!DataPoints.Any())
                return 0;

            return DataPoints.Min(x => x.Y);
        }
    }
}
