/*
 * Stand-in for the maker's logging item (Telvibex.Common.Wpf.Applications.ItemViewModels): one
 * logged calculation value with its source, time and how often it changed.
 */
using System;
using Telvibex.MVVM;

namespace Telvibex.Common.Wpf.Applications.ItemViewModels
{
    public partial class LoggingItemViewModel : BaseViewmodel
    {
        private object _value;
        private DateTime _time;
        private int _changes;

        public string Name { get; set; }

        public string Source { get; set; }

        public object Value
        {
            get => _value;
            set => SetField(ref _value, value);
        }

        public DateTime Time
        {
            get => _time;
            set => SetField(ref _time, value);
        }

        /// <summary>Number of value updates after the first.</summary>
        public int Changes
        {
            get => _changes;
            set => SetField(ref _changes, value);
        }
    }
}
