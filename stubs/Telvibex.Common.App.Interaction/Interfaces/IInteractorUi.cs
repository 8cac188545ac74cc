/*
 * Stand-in for the maker's main window interface (Telvibex.Common.App.Interfaces): what the
 * program start asks of the main window.
 */
using System;
using Telvibex.Common.App.DataExchange;

namespace Telvibex.Common.App.Interfaces
{
    public partial interface IInteractorUi
    {
        /// <summary>The user chose another user interface language (language code).</summary>
        event Action<string> OnLanguageSelected;

        void UpdateServiceConnection(bool connectionIsAvailable);

        void ShowConnectionWindow(ProxySettings proxySettings);
    }
}
