/*
 * Extends ObservableCollection so that a removal first asks OnCanRemove and goes ahead only when
 * it returns true. The item is then removed on a worker task that hands the call back to the
 * application dispatcher, and afterwards OnRemoveIt receives the removed item.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace VelvaTra.Tank.Ui.Controls
{
    public class MyObservableCollection<T> : ObservableCollection<T>
    {
        public Func<T, bool>? OnCanRemove { get; set; }
        public Action<T>? OnRemoveIt { get; set; }
        protected override async void RemoveItem(int index)
        {
            T item = this[index];
            // If OnCanRemove is null, the comparison is false and the item stays.
            if (OnCanRemove?.Invoke(item) == true)
            {
                await Task.Run(() => RemoveItemOf(item));
                OnRemoveIt?.Invoke(item);
            }
        }
        private void RemoveItemOf(T item)
        {
            var dispatcher = Application.Current.Dispatcher;
            if (dispatcher?.CheckAccess() == false)
            {
                dispatcher.Invoke(DispatcherPriority.Normal, new Action<T>(RemoveItemOf), item);
                return;
            }
            int index = IndexOf(item);
            if (index >= 0)
                base.RemoveItem(index);
        }
    }
}
