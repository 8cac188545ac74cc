/*
 * Abstract base of the edit sections: its constructor resolves the Prism event aggregator through
 * PrismServiceManager and catches any exception, so building a section never fails there.
 */
using Telvibex.PrismServices;
using Prism.Events;
using System;
using System.Windows.Controls;

namespace VelvaTra.Gear.Ui.Views
{
    public abstract class BaseEditView : UserControl
    {
        public BaseEditView()
        {
            try
            {
                var eventAggregator = PrismServiceManager.Instance.Resolve<IEventAggregator>();
            }
            catch (Exception ex)
            {

            }
        }
    }
}
