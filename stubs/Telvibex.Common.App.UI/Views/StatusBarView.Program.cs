/*
 * Stand-in piece for the maker's status bar (Telvibex.Common.App.UI.Views.StatusBarView): shows
 * whether the Telvibex service is reachable, as the program start's connection check reports it.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Telvibex.Common.App.UI.Views
{
    public partial class StatusBarView
    {
        private TextBlock _connectionText;

        public bool ServiceConnectionIsAvailable
        {
            get => _connectionText?.Tag is true;
            set
            {
                if (_connectionText == null)
                {
                    _connectionText = new TextBlock();
                    ((StatusBar)Content).Items.Insert(0, new StatusBarItem { Content = _connectionText });
                }
                _connectionText.Tag = value;
                _connectionText.Text = value ? "Telvibex-Dienst: verbunden" : "Telvibex-Dienst: nicht erreichbar";
            }
        }
    }
}
