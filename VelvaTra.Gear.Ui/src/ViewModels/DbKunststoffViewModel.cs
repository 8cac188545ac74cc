/*
 * Charts one temperature-dependent property of the selected material and exposes the material's
 * scalar database figures for binding. A caller passes a material and a value provider through
 * UpdateData. UpdateData rebuilds the chart series and raises change notifications for the
 * read-only figures. Changing the selected property kind rebuilds the axis title and the series
 * for the material already held. The enum choice becomes a database key in MapToPropertyName and
 * an axis title in CreateTitle, while DbDataChartProvider builds the series and keeps the axis
 * title. The provider must be set before the series is built, because series creation reads the
 * field, not a parameter.
 */
using System;
using System.Collections.Generic;
using Telvibex.MVVM;
using VelvaTra.Gear.Ui.ItemViewModels;
using VelvaTra.Gear.Ui.Providers;
using VelvaTra.Language.Properties;
using Visiblox.Charts;
using WerkstoffWerteProvider = Telvibex.VelvaTra.Logic.Gear.WerkstoffWerteProvider;

namespace VelvaTra.Gear.Ui.ViewModels
{
    public class DbKunststoffViewModel
        : BaseViewmodel
    {
        /// <summary>
        /// Created once and never replaced; the DataPointsSeries setter refills this same list, so
        /// a binding holding the instance sees the new contents.
        /// </summary>
        private readonly List<KeyValuePair<string, List<DataPoint<double, double>>>> _dataPointsSeries = new List<KeyValuePair<string, List<DataPoint<double, double>>>>();

        private DbDataChartProvider _chartProvider;

        /// <summary>
        /// Starts at EModul, so the constructor's axis title and the first chart refer to that
        /// value; null is allowed and yields a null title and key.
        /// </summary>
        private ETypeOfTempAbhWert? _temperaturAbhaengigkeitChecked = ETypeOfTempAbhWert.EModul;

        private WerkstoffItemViewModel _werkstoffItem;

        private WerkstoffWerteProvider _werkstoffWerteProvider;

        /// <summary>
        /// Each member maps to one axis title in CreateTitle and one database key in
        /// MapToPropertyName; a new member needs a case in both, or both methods throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public enum ETypeOfTempAbhWert
        {
            /// <summary>
            /// E-Modul von Kunststoff
            /// </summary>
            EModul = 0,

            /// <summary>
            /// Querkontraktionszahl
            /// </summary>
            QuerkontraktinsZahl = 1,

            /// <summary>
            /// Dämpfungsfaktor
            /// </summary>
            DaempfungsFaktor = 2,

            /// <summary>
            /// zul. Zahnfußspannung
            /// </summary>
            ZulZahnfussSpannung = 3
        }

        public DbKunststoffViewModel()
        {
            // The title for the default selection is passed at construction, so YTitle has text
            // before any material is loaded.
            var title = CreateTitle(_temperaturAbhaengigkeitChecked);
            _chartProvider = new DbDataChartProvider(title);
        }

        public double? BruchOderStreckgrenzDehnung
        {
            get
            {
                // Null until UpdateData or the WerkstoffWerteProvider setter supplies a provider.
                return _werkstoffWerteProvider?.GetBruchOderStreckgrenzDehnungOfDatabase();
            }
        }

        /// <summary>
        /// Datenreihen im Diagramm.
        /// </summary>
        public List<KeyValuePair<string, List<DataPoint<double, double>>>> DataPointsSeries
        {
            get { return _dataPointsSeries; }
            set
            {
                _dataPointsSeries.Clear();
                _dataPointsSeries.AddRange(value);
                NotifyPropertyChanged(m => DataPointsSeries);
            }
        }

        /// <summary>
        /// Titel für Datenreihen im Diagramm.
        /// </summary>
        public string DataPointsSeriesLegendTitle
        {
            get
            {
                return _chartProvider.GetDataPointsSeriesLegendTitle();
            }
        }

        /// <summary>
        /// E-Modul
        /// </summary>
        public int? EModul
        {
            get
            {
                // Uses the same "E0-Modul" key as MapToPropertyName; with no provider or no stored
                // value the property is null rather than a number.
                var value = _werkstoffWerteProvider?.GetTemperaturAbhaengigerWert(20, "E0-Modul");
                if (value == null)
                    return null;
                return (int)value;
            }
        }

        /// <summary>
        /// Ist Kunststoff
        /// </summary>
        public bool IsKunststoff
        {
            // False while no material is loaded.
            get { return _werkstoffItem != null && _werkstoffItem.IsKunststoff; }
        }

        /// <summary>
        /// Temperaturabhängigkeit
        /// </summary>
        public ETypeOfTempAbhWert? TemperaturAbhaengigkeitChecked
        {
            get { return _temperaturAbhaengigkeitChecked; }
            set
            {
                _temperaturAbhaengigkeitChecked = value;
                NotifyPropertyChanged(m => TemperaturAbhaengigkeitChecked);

                // The title is set first, then the series; both read the new selection, and the
                // series is rebuilt for the material already held, not reloaded.
                YTitle = CreateTitle(_temperaturAbhaengigkeitChecked);

                DataPointsSeries = CreateDataPointsSeries(_werkstoffItem);
            }
        }

        /// <summary>
        /// Werkstoff
        /// </summary>
        public WerkstoffItemViewModel WerkstoffItem
        {
            get { return _werkstoffItem; }
            set
            {
                _werkstoffItem = value;
                NotifyPropertyChanged(m => WerkstoffItem);
            }
        }

        /// <summary>
        /// Provider für temperaturabhängige Werte.
        /// </summary>
        public WerkstoffWerteProvider WerkstoffWerteProvider
        {
            get
            {
                return _werkstoffWerteProvider;
            }
            set
            {
                // Raises no notification, so BruchOderStreckgrenzDehnung and EModul refresh in the
                // view only when UpdateData announces them.
                _werkstoffWerteProvider = value;
            }
        }

        /// <summary>
        /// Beschriftung der Y-Achse.
        /// </summary>
        public string YTitle
        {
            get { return _chartProvider.YTitle; }
            set
            {
                _chartProvider.YTitle = value;
                NotifyPropertyChanged(m => YTitle);
            }
        }

        /// <summary>
        /// Indexer.
        /// </summary>
        /// <param name="key">Name des Kennwertes.</param>
        public object this[string key]
        {
            // Forwards the key unchanged to the material; null when none is loaded.
            get { return WerkstoffItem?.Indexer(key); }
        }

        /// <summary>
        /// Werte aktualisieren.
        /// </summary>
        /// <param name="werkstoffItem">Neuer Werkstoff.</param>
        /// <param name="werkstoffWerteProvider">Provider für temperaturabhängige Werte.</param>
        public void UpdateData(WerkstoffItemViewModel werkstoffItem,  WerkstoffWerteProvider werkstoffWerteProvider)
        {
            // The provider is stored before the series is built because CreateDataPointsSeries
            // passes the field, not this argument, to the chart provider.
            WerkstoffWerteProvider = werkstoffWerteProvider;
            WerkstoffItem = werkstoffItem;
            DataPointsSeries = CreateDataPointsSeries(_werkstoffItem);
            // These properties have no setters of their own, so their change is announced here;
            // "Item[]" is the name WPF listens to for indexer bindings, so every this[key] binding
            // refreshes at once.
            NotifyPropertyChanged(m => IsKunststoff);
            NotifyPropertyChanged("Item[]");
            NotifyPropertyChanged(m => BruchOderStreckgrenzDehnung);
            NotifyPropertyChanged(m => EModul);
        }

        /// <summary>
        /// Erzeugung der Datenpunkt für ausgewählten Werkstoffdatensatz und ausgewählte Eigenschaft unter Einbeziehung der Temperaturabhängigkeit, sofern entsprechende Angaben in DB vorhanden.
        /// </summary>
        private List<KeyValuePair<string, List<DataPoint<double, double>>>> CreateDataPointsSeries(WerkstoffItemViewModel werkstoffItemViewModel)
        {
            // A null selection gives a null key, which is passed on to the chart provider as it
            // is.
            string propertyName = MapToPropertyName(_temperaturAbhaengigkeitChecked);

            return _chartProvider.CreateDataPointsSeries(propertyName, werkstoffItemViewModel, _werkstoffWerteProvider);
        }

        private string CreateTitle(ETypeOfTempAbhWert? eTypeOfTempAbhWert)
        {
            if (eTypeOfTempAbhWert == null)
                return null;

            switch (eTypeOfTempAbhWert)
            {
                case ETypeOfTempAbhWert.EModul:
                    // Only the two stress values carry the unit suffix; the contraction number and
                    // damping factor titles get none.
                    return Resources.E_Modul + @" [N/mm²]";

                case ETypeOfTempAbhWert.QuerkontraktinsZahl:
                    return Resources.Querkontraktions_Zahl;

                case ETypeOfTempAbhWert.DaempfungsFaktor:
                    return Resources.Dämpfungsfaktor;

                case ETypeOfTempAbhWert.ZulZahnfussSpannung:
                    return Resources.zulässige_Zahnfußspannung + @" [N/mm²]";

                default:
                    // Reached only for values outside the four declared members, for example
                    // (ETypeOfTempAbhWert)4.
                    throw new ArgumentOutOfRangeException(nameof(eTypeOfTempAbhWert));
            }
        }

        private string MapToPropertyName(ETypeOfTempAbhWert? eTypeOfTempAbhWert)
        {
            if (eTypeOfTempAbhWert == null)
                return null;

            switch (eTypeOfTempAbhWert)
            {
                case ETypeOfTempAbhWert.EModul:
                    // These strings are database keys and must match the stored names exactly,
                    // including case and the spaces in "zul. Zahnfußspannung".
                    return "E0-Modul";

                case ETypeOfTempAbhWert.QuerkontraktinsZahl:
                    return "QuerKontraktionsZahl";

                case ETypeOfTempAbhWert.DaempfungsFaktor:
                    return "Daempfungsfaktor";

                case ETypeOfTempAbhWert.ZulZahnfussSpannung:
                    return "zul. Zahnfußspannung";

                default:
                    throw new ArgumentOutOfRangeException(nameof(eTypeOfTempAbhWert));
            }
        }
    }

}
