/*
 * Prism event that only notifies subscribers and passes no data.
 */
namespace Telvibex.VelvaTra.Prism
{
    /// <summary>
    /// The non-generic base means Publish takes no argument.
    /// </summary>
    public class SettingsChanged:global::Prism.Events.PubSubEvent
    {
    }
}
