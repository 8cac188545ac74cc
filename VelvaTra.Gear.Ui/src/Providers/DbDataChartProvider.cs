/*
 * Turns temperature-dependent material values into chart series of (x, y) points, parsing the
 * stored strings with German culture so that a comma is the decimal separator. The three
 * deformation properties yield one unnamed series. The permissible tooth-root stress yields one
 * series per load-cycle count and sets a legend title. The result list and the title are fields
 * reset on each call, so GetDataPointsSeriesLegendTitle reflects only the last
 * CreateDataPointsSeries, and a previously returned list is emptied by the next call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Telvibex.Datamodel.Plastics;
using Telvibex.VelvaTra.Logic.Gear;
using VelvaTra.Language.Properties;
using VelvaTra.Gear.Ui.ItemViewModels;
using Visiblox.Charts;

namespace VelvaTra.Gear.Ui.Providers
{
    public class DbDataChartProvider
    {
        private readonly CultureInfo _cultureInfoDe = new CultureInfo("de-DE");
        private string _legendTitle;

        private List<KeyValuePair<string, List<DataPoint<double, double>>>> _dataPointsSeries =
            new List<KeyValuePair<string, List<DataPoint<double, double>>>>();

        public DbDataChartProvider(string yTitle)
        {
            YTitle = yTitle;
        }

        public string YTitle { get; set; }

        public List<KeyValuePair<string, List<DataPoint<double, double>>>> CreateDataPointsSeries(string propertyName, WerkstoffItemViewModel werkstoffItem, WerkstoffWerteProvider werkstoffWerteProvider)
        {
            // Cleared first so that no earlier series or title survive. Empty input or an
            // unrecognised property name therefore returns an empty list and a null title.
            _dataPointsSeries.Clear();
            _legendTitle = null;
            if (string.IsNullOrEmpty(propertyName) || werkstoffItem == null || werkstoffWerteProvider == null)
            {
                return _dataPointsSeries;
            }

            if (propertyName == "E0-Modul" || propertyName == "Daempfungsfaktor" || propertyName == "QuerKontraktionsZahl")
            {
                var abhaengigkeitsWerte = werkstoffWerteProvider.GetTemperaturAbhaengigeWerte(propertyName);
                var dataPoints = new List<DataPoint<double, double>>();
                var kvp = new KeyValuePair<string, List<DataPoint<double, double>>>(null, dataPoints);
                foreach (var aw in abhaengigkeitsWerte)
                {
                    var dataPoint = new DataPoint<double, double>(Convert.ToDouble(aw.XWert, _cultureInfoDe),
                        Convert.ToDouble(aw.YWertVon, _cultureInfoDe));
                    dataPoints.Add(dataPoint);
                }

                _dataPointsSeries.Add(kvp);
            }
            else if (propertyName == "zul. Zahnfußspannung")
            {
                // Each group key becomes a series name, and the point x values are the part before
                // the semicolon. For example, "20;1000000" and "60;1000000" form series "1000000"
                // with points at x 20 and 60.
                var abhaengigkeitsWerte = werkstoffWerteProvider.GetTemperaturAbhaengigeWerte(propertyName).GroupBy(m =>
                    // GroupBy: Splits the Wert by ';' and returns the Wert after ';'
                    // XWert is like Temperature;ZResultWert -> we split by the ';' to find the LastWechsel (ZResultWert)
                    m.XWert.Split(';')[1]).ToList();
                _legendTitle = Resources.Lastwechsel;
                foreach (var itemGroup in abhaengigkeitsWerte)
                {
                    var dataPoints = new List<DataPoint<double, double>>();
                    var kvp = new KeyValuePair<string, List<DataPoint<double, double>>>(itemGroup.Key, dataPoints);
                    foreach (var aw in itemGroup.ToList())
                    {
                        // Only YWertVon is plotted, for both branches.
                        var dataPoint = new DataPoint<double, double>(Convert.ToDouble(aw.XWert.Split(';')[0], _cultureInfoDe),
                            Convert.ToDouble(aw.YWertVon, _cultureInfoDe));
                        dataPoints.Add(dataPoint);
                    }

                    _dataPointsSeries.Add(kvp);
                }
            }

            return _dataPointsSeries;
        }

        public string GetDataPointsSeriesLegendTitle()
        {
            return _legendTitle;
        }
    }
}
