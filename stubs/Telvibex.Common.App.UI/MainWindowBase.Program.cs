/*
 * Stand-in for the maker's main window base (Telvibex.Common.App.UI.Views), the part the program
 * start uses (IInteractorUi): the state of the service connection and the connection window, which
 * tells that the Telvibex service is not reachable.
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
        }

        public void ShowConnectionWindow(ProxySettings proxySettings)
        {
            MessageBox.Show((object)this as Window,
                ServiceConnectionIsAvailable ? "Der Telvibex-Dienst ist erreichbar." : "Der Telvibex-Dienst ist nicht erreichbar (Proxy: " + (proxySettings?.Address ?? "keiner") + ").",
                "Verbindung");
        }
    }
}
