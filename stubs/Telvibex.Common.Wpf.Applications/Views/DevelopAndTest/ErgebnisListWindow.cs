/*
 * Stand-in for the maker's developer results window (Telvibex.Common.Wpf.Applications.Views.
 * DevelopAndTest): lists the logged calculation values. ForceClose tells the owner's Closing
 * handler that the window may really close.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Telvibex.Common.Wpf.Applications.ItemViewModels;

namespace Telvibex.Common.Wpf.Applications.Views.DevelopAndTest
{
    public partial class ErgebnisListWindow : Window
    {
        public ErgebnisListWindow(ObservableCollection<LoggingItemViewModel> valueLoggingList)
        {
            Title = "Ergebnisse / Änderungen";
            Width = 700;
            Height = 500;
            Content = new DataGrid { ItemsSource = valueLoggingList, IsReadOnly = true, AutoGenerateColumns = true };
        }

        public bool ForceClose { get; set; }
    }
}
