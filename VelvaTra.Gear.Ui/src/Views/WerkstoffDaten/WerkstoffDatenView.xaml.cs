using VelvaTra.Gear.Ui.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Prism.Events;
using VelvaTra.Gear.Ui.PrismEvents;
using VelvaTra.Gear.Ui.ItemViewModels;
using Telvibex.PrismServices;

namespace VelvaTra.Gear.Ui.Views.WerkstoffDaten
{
    /// <summary>
    /// Interaction logic for WerkstoffDatenView.xaml
    /// </summary>
    public partial class WerkstoffDatenView : UserControl, INotifyPropertyChanged
    {
        private ProjectViewModel _viewModel;

        public WerkstoffDatenView()
        {
            InitializeComponent();

            try
            {
                _viewModel = ProjectViewModel.Instance;

                DataContext = _viewModel;

                IEventAggregator eventAggregator = PrismServiceManager.Instance.Resolve<IEventAggregator>();
                eventAggregator.GetEvent<WerkstoffSelectedEvent>().Subscribe(OnWerkstoffSelected);
            }
            catch (Exception ex)
            {
#if DEBUG
                Trace.WriteLine(string.Format("{0}: {1}", this.GetType().Name, ex));
#endif
            }
        }

        public bool IsRadDbWerkstoff
        {
            get
            {
                return _viewModel?.SelectedWerkstoffRad != null && !_viewModel.SelectedWerkstoffRad.IsOwnFormstoff;
            }
        }

        public bool IsRitzelDbWerkstoff
        {
            get
            {
                return _viewModel?.SelectedWerkstoffRitzel != null && !_viewModel.SelectedWerkstoffRitzel.IsOwnFormstoff;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void OnWerkstoffSelected(KeyValuePair<ETypeOfKontext, WerkstoffItemViewModel> obj)
        {
            OnPropertyChanged(nameof(IsRadDbWerkstoff));
            OnPropertyChanged(nameof(IsRitzelDbWerkstoff));
        }
    }
}
