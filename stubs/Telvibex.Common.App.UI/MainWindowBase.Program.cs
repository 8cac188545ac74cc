/*
 * Stand-in for the maker's main window base (Telvibex.Common.App.UI.Views), the part the program
 * start uses (IInteractorUi): the state of the service connection, shown in the status bar, and the
 * connection window, which tells whether the Telvibex service is reachable.
 */
using System.Windows;
using Telvibex.Common.App.DataExchange;
using Telvibex.Common.App.Interfaces;

namespace Telvibex.Common.App.UI.Views
{
    public partial class MainWindowBase : IInteractorUi
    {
        public bool ServiceConnectionIsAvailable { get; private set; }

        public void UpdateServiceConnection(bool connectionIsAvailable)
        {
            ServiceConnectionIsAvailable = connectionIsAvailable;
            foreach (StatusBarView statusBarView in FindStatusBars(this))
                statusBarView.ServiceConnectionIsAvailable = connectionIsAvailable;
        }

        public void ShowConnectionWindow(ProxySettings proxySettings)
        {
            MessageBox.Show(this,
                ServiceConnectionIsAvailable ? "Der Telvibex-Dienst ist erreichbar." : "Der Telvibex-Dienst ist nicht erreichbar (Proxy: " + (proxySettings?.Address ?? "keiner") + ").",
                "Verbindung");
        }

        private static System.Collections.Generic.IEnumerable<StatusBarView> FindStatusBars(DependencyObject parent)
        {
            foreach (object child in LogicalTreeHelper.GetChildren(parent))
            {
                if (child is StatusBarView statusBarView)
                    yield return statusBarView;
                else if (child is DependencyObject dependencyObject)
                    foreach (StatusBarView found in FindStatusBars(dependencyObject))
                        yield return found;
            }
        }
    }
}
