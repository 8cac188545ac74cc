/*
 * Stand-in for the maker's value logging interface (Telvibex.Interfaces): a receiver of logged
 * calculation values.
 */
using Telvibex.EventLogging;

namespace Telvibex.Interfaces
{
    public partial interface IValueLogging
    {
        void OnLoggingValue(PayloadLogging payload);
    }
}
