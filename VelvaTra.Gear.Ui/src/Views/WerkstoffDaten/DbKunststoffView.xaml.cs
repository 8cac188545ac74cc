using VelvaTra.Gear.Ui.ViewModels;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using Visiblox.Charts;
using Visiblox.Charts.Primitives;
using Telvibex.PrismServices;
using Prism.Events;
using VelvaTra.Gear.Ui.PrismEvents;
using VelvaTra.Gear.Ui.ItemViewModels;

namespace VelvaTra.Gear.Ui.Views.WerkstoffDaten
{
    /// <summary>
    /// Interaction logic for DbKunststoffView.xaml
    /// </summary>
    public partial class DbKunststoffView : UserControl
    {
        private DbKunststoffViewModel _viewModel;

        public static readonly DependencyProperty IsRadKontextProperty =
            DependencyProperty.Register("IsRadKontext",
            typeof(bool), typeof(DbKunststoffView), new PropertyMetadata(false));

        public DbKunststoffView()
        {
            InitializeComponent();

            try
            {
                _viewModel = new DbKunststoffViewModel();
                _viewModel.PropertyChanged += (sender, args) =>
                {
                    if (args.PropertyName == nameof(_viewModel.DataPointsSeries))
                    {
                        // entferne alle Serien
                        this.Chart.Series.Clear();

                        this.Chart.LegendVisibility = _viewModel.DataPointsSeries.Count > 1 ? Visibility.Visible : Visibility.Collapsed;
                        this.Chart.LegendTitle = _viewModel.DataPointsSeriesLegendTitle;

                        _viewModel.DataPointsSeries.ForEach(serie =>
                        {
                            var lineSerie = new LineSeries();
                            lineSerie.PointSize = 10;
                            lineSerie.PointShape = ShapeType.Circle;
                            lineSerie.ShowPoints = true;
                            lineSerie.DataSeries = new DataSeries<double, double>(serie.Value);
                            lineSerie.DataSeries.Title = serie.Key;
                            this.Chart.Series.Add(lineSerie);
                        });

                        this.Chart.DoInvalidate();
                    }
                };

                DataContext = _viewModel;

                var eventAggregator = PrismServiceManager.Instance.Resolve<IEventAggregator>();
                eventAggregator.GetEvent<WerkstoffSelectedEvent>().Subscribe(OnWerkstoffSelected);
            }
            catch (Exception ex)
            {
#if DEBUG
                Trace.WriteLine(string.Format("{0}: {1}", this.GetType().Name, ex));
#endif
            }
        }

        public bool IsRadKontext
        {
            get { return (bool)GetValue(IsRadKontextProperty); }
            set { SetValue(IsRadKontextProperty, value); }
        }

        private void OnWerkstoffSelected(KeyValuePair<ETypeOfKontext, WerkstoffItemViewModel> payload)
        {
            if (payload.Value == null)
                return;

            if (IsRadKontext && payload.Key != ETypeOfKontext.Rad)
                return;
            else if (!IsRadKontext && payload.Key == ETypeOfKontext.Rad)
                return;

            _viewModel.UpdateData(!payload.Value.IsOwnFormstoff && payload.Value.IsKunststoff ? payload.Value : null,
                IsRadKontext ? ProjectViewModel.Instance.WerkstoffWerteProviderRad : ProjectViewModel.Instance.WerkstoffWerteProviderRitzel);
        }
    }
}
