/*
 * Stand-in for the maker's logging item (Telvibex.Common.Wpf.Applications.ItemViewModels): one
 * logged calculation value with its previous value and how often it changed.
 */
using System;
using Telvibex.MVVM;

namespace Telvibex.Common.Wpf.Applications.ItemViewModels
{
    public partial class LoggingItemViewModel : BaseViewmodel
    {
        private object _value;
        private object _oldValue;
        private DateTime _time;
        private int _changeCount;

        public string Name { get; set; }

        public string Source { get; set; }

        public object Value
        {
            get => _value;
            set => SetField(ref _value, value);
        }

        public object OldValue
        {
            get => _oldValue;
            set => SetField(ref _oldValue, value);
        }

        public DateTime Time
        {
            get => _time;
            set => SetField(ref _time, value);
        }

        public int ChangeCount
        {
            get => _changeCount;
            set => SetField(ref _changeCount, value);
        }
    }
}
