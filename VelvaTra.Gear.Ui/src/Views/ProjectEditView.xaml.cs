/*
 * Edit screen that stacks the five edit sections in expanders above a results tab and a material
 * data tab, all bound to the ProjectViewModel singleton. Each WerkstoffSelectedEvent from the
 * Prism aggregator recomputes whether the data tab shows and which material label it carries.
 */
using VelvaTra.Gear.Ui.ViewModels;
using VelvaTra.Gear.Ui.PrismEvents;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Telvibex.LoggingService;
using Telvibex.PrismServices;
using Prism.Events;
using VelvaTra.Gear.Ui.ItemViewModels;
using VelvaTra.Gear.Domain;
using Telvibex.Common.Wpf.Applications.Provider;

namespace VelvaTra.Gear.Ui.Views
{
    /// <summary>
    /// Interaktionslogik für ProjectEditView.xaml
    /// </summary>
    public partial class ProjectEditView
    {
        #region Private Field

        ProjectViewModel _viewModel;
        /// <summary>
        /// Exposed so MainViewGear can toggle every Expander in the grid.
        /// </summary>
        public UIElementCollection Childs { get => GridProjectViewParts.Children; }

        #endregion Private Field

        #region Constructors

        public ProjectEditView()
        {
            try
            {
                InitializeComponent();

                _viewModel = ProjectViewModel.Instance;
                this.DataContext = _viewModel; 

                var eventAggregator = PrismServiceManager.Instance.Resolve<IEventAggregator>();
                eventAggregator.GetEvent<WerkstoffSelectedEvent>().Subscribe(OnWerkstoffSelected);


            }
            catch (System.Exception ex)
            {
                PrismServiceManager.Instance.Resolve<ILoggingService>()?.ErrorFormat(GetType(), "{0}", ex);
            }
        }
        #endregion Constructors

        #region Private Methods

        private void OnWerkstoffSelected(KeyValuePair<ETypeOfKontext, WerkstoffItemViewModel> payload)
        {
            UpdateTabItem();
        }

        private void UpdateTabItem()
        {
            TabItemDbDaten.Visibility = Visibility.Collapsed;

            // == binds tighter than ||, so the tab is visible when either a wheel material or a
            // pinion material is selected.
            var visibility = _viewModel?.SelectedWerkstoffRad != null || _viewModel?.SelectedWerkstoffRitzel != null == true
               ? Visibility.Visible
               : Visibility.Collapsed;

            TabItemDbDaten.Visibility = visibility;
            ((FrameworkElement)TabItemDbDaten.Content).Visibility = visibility;
            
            // When the data tab is hidden, the first tab (results) is selected so that a hidden
            // tab is never left active.
            TabControlErgebnisseHinweise.SelectedItem = visibility == Visibility.Collapsed ? TabControlErgebnisseHinweise.Items[0] : TabControlErgebnisseHinweise.SelectedItem;

            var bezeichnungRad = _viewModel?.SelectedWerkstoffRad?.Bezeichnung;
            var bezeichnungRitzel = _viewModel?.SelectedWerkstoffRitzel?.Bezeichnung;

            // With both names empty the label is left as it was; the tab is already collapsed.
            if (string.IsNullOrEmpty(bezeichnungRad) && string.IsNullOrEmpty(bezeichnungRitzel))
                return;

            var txtTabItemDbWerkstoff = bezeichnungRad;
            txtTabItemDbWerkstoff = string.IsNullOrEmpty(txtTabItemDbWerkstoff) ? bezeichnungRitzel : txtTabItemDbWerkstoff;
            // Wheel X with pinion Y gives "X / Y"; only pinion Y gives "Y"; only wheel X gives
            // "X".
            txtTabItemDbWerkstoff = !string.IsNullOrEmpty(bezeichnungRad) && !string.IsNullOrEmpty(bezeichnungRitzel)  ? $"{txtTabItemDbWerkstoff} / {bezeichnungRitzel}" : txtTabItemDbWerkstoff;

            TextBlockTabItemDbWerkstoff.Text = txtTabItemDbWerkstoff;
        }

        #endregion Private Methods
    }
}
