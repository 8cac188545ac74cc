/*
 * Stand-in for the maker's developer logging helper (Telvibex.Common.Wpf.Applications.Provider):
 * collects the logged calculation values, one entry per source and name, updated in place.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Telvibex.Common.Wpf.Applications.ItemViewModels;
using Telvibex.EventLogging;

namespace Telvibex.Common.Wpf.Applications.Provider
{
    public partial class DevelopLoggingHelper
    {
        public static DevelopLoggingHelper Instance { get; } = new DevelopLoggingHelper();

        public ObservableCollection<LoggingItemViewModel> ValueLoggingList { get; } = new ObservableCollection<LoggingItemViewModel>();

        public void AddOrUpdateLoggingValue(PayloadLogging payload)
        {
            if (payload == null) return;
            var item = ValueLoggingList.FirstOrDefault(m => m.Name == payload.Name && m.Source == payload.Source);
            if (item == null)
            {
                ValueLoggingList.Add(new LoggingItemViewModel { Name = payload.Name, Source = payload.Source, Value = payload.Value, Time = payload.Time });
                return;
            }
            if (!Equals(item.Value, payload.Value)) item.Changes++;
            item.Value = payload.Value;
            item.Time = payload.Time;
        }
    }
}
