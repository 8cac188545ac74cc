/*
 * Base control for the other-data input views. It turns material-combination UI events into Prism
 * events. The event aggregator is resolved once in the constructor, and if that throws, the error
 * is swallowed and the field stays null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telvibex.DataContainer;
using Telvibex.LoggingService;
using Telvibex.MVVM;
using Telvibex.VelvaTra.Logic;
using Telvibex.PrismServices;
using Prism.Events;
using VelvaTra.Language;
using VelvaTra.Snap.Domain;
using static VelvaTra.Snap.Domain.Definitions;
using VelvaTra.Snap.Domain.FederElement.ZylinderGeschlossen;
using VelvaTra.Snap.Prism;
using VelvaTra.Snap.Ui.ViewModels.FederElement;

namespace VelvaTra.Snap.Ui.Views.FederElement
{
    public class OtherDataInputsView : UserControl
    {
        IEventAggregator _eventAggregator;

        public OtherDataInputsView()
        {
            
            try
            {
                _eventAggregator = PrismServiceManager.Instance.Resolve<IEventAggregator>();
            }
            catch (Exception)
            {
            }

        }
        public bool ReadOnly { get; set; }
        #region Ereignishandler

        /// <summary>
        /// The routed event's Source carries the chosen combination type, which is cast to
        /// ETypeOfWerkstoffKombination and published as WstKombinationChangedEvent.
        /// </summary>
        protected void WstKombinationView_OnTypeOfWerstoffKombinationClicked(object sender, RoutedEventArgs e)
        {
            _eventAggregator?
                .GetEvent<WstKombinationChangedEvent>()
                .Publish((ETypeOfWerkstoffKombination)e.Source);
        }

        /// <summary>
        /// Publishes the chosen material; nothing is published when the aggregator could not be
        /// resolved.
        /// </summary>
        protected void WstKombinationView_OnWerkstoffbezeichnungChanged(object sender, WerkstoffBase werkstoff)
        {
            _eventAggregator?
                .GetEvent<WstBezeichnungChangedEvent>()
                .Publish(werkstoff);
        }

        #endregion
    }
}
