/*
 * Stand-in for the maker's window handling interface (Telvibex.Common.Wpf.Interfaces): lets a
 * view model close its window with a dialog result.
 */
namespace Telvibex.Common.Wpf.Interfaces
{
    public partial interface IWinHandling
    {
        void Close(bool? dialogResult);
    }
}
