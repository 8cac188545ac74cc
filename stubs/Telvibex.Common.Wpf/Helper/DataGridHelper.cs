/*
 * Stand-in for the maker's data grid helper (Telvibex.Common.Wpf.Helper): finds the cell of a
 * row and column, bringing the row into view when it is not generated yet.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Telvibex.Common.Wpf.Helper
{
    public static partial class DataGridHelper
    {
        public static DataGridCell GetCell(DataGrid dataGrid, int row, int column)
        {
            if (dataGrid == null || row < 0 || row >= dataGrid.Items.Count) return null;
            var rowContainer = dataGrid.ItemContainerGenerator.ContainerFromIndex(row) as DataGridRow;
            if (rowContainer == null)
            {
                dataGrid.UpdateLayout();
                dataGrid.ScrollIntoView(dataGrid.Items[row]);
                rowContainer = dataGrid.ItemContainerGenerator.ContainerFromIndex(row) as DataGridRow;
            }
            if (rowContainer == null) return null;
            var presenter = FindChild<DataGridCellsPresenter>(rowContainer);
            if (presenter == null)
            {
                rowContainer.ApplyTemplate();
                presenter = FindChild<DataGridCellsPresenter>(rowContainer);
            }
            if (presenter == null) return null;
            var cell = presenter.ItemContainerGenerator.ContainerFromIndex(column) as DataGridCell;
            if (cell == null && column < dataGrid.Columns.Count)
            {
                dataGrid.ScrollIntoView(rowContainer, dataGrid.Columns[column]);
                cell = presenter.ItemContainerGenerator.ContainerFromIndex(column) as DataGridCell;
            }
            return cell;
        }

        private static T FindChild<T>(System.Windows.DependencyObject parent) where T : System.Windows.DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is T found) return found;
                var deeper = FindChild<T>(child);
                if (deeper != null) return deeper;
            }
            return null;
        }
    }
}
