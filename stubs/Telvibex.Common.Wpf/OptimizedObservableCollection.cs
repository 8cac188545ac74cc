/*
 * Stand-in for the maker's OptimizedObservableCollection: an observable collection that can
 * replace its content with a single reset notification.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Telvibex.Common.Wpf
{
    public partial class OptimizedObservableCollection<T> : ObservableCollection<T>
    {
        public OptimizedObservableCollection()
        {
        }

        public OptimizedObservableCollection(IEnumerable<T> items) : base(items)
        {
        }

        /// <summary>Adds all items and raises one reset notification.</summary>
        public void AddRange(IEnumerable<T> items)
        {
            CheckReentrancy();
            foreach (var item in items) Items.Add(item);
            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
