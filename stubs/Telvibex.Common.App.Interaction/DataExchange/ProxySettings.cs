/*
 * Stand-in for the maker's proxy settings (Telvibex.Common.App.DataExchange): the proxy used for
 * the connection test, as saved in the user settings.
 */
namespace Telvibex.Common.App.DataExchange
{
    public partial class ProxySettings
    {
        public string Address { get; set; }
    }
}
