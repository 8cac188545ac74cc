/*
 * Stand-in for the maker's tab control helper (Telvibex.Common.Wpf.Applications.Provider): shows
 * the project editing tab and selects it, or hides it and goes back to project management.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Telvibex.Common.Wpf.Applications.Provider
{
    public static partial class TabControlHelper
    {
        /// <summary>Makes both tabs visible and selects the first one.</summary>
        public static async Task ShowAndActivateTabItemAsync(TabItem tabItemToActivate, TabItem otherTabItem)
        {
            if (otherTabItem != null) otherTabItem.Visibility = Visibility.Visible;
            if (tabItemToActivate == null) return;
            tabItemToActivate.Visibility = Visibility.Visible;
            // Selecting after the layout pass, so a tab just made visible can take the selection.
            await tabItemToActivate.Dispatcher.InvokeAsync(() => tabItemToActivate.IsSelected = true, DispatcherPriority.Loaded);
        }

        /// <summary>Selects the project management tab and hides the project editing tab.</summary>
        public static async Task HideTheProjectEditTabItemAsync(TabControl tabControl, TabItem tabItemProjectManagement, TabItem tabItemProjectEditing)
        {
            if (tabItemProjectManagement != null)
            {
                if (tabControl != null) tabControl.SelectedItem = tabItemProjectManagement;
                tabItemProjectManagement.IsSelected = true;
            }
            if (tabItemProjectEditing == null) return;
            await tabItemProjectEditing.Dispatcher.InvokeAsync(() => tabItemProjectEditing.Visibility = Visibility.Collapsed, DispatcherPriority.Loaded);
        }
    }
}
