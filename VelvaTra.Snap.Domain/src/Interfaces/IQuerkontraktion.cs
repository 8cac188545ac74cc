/*
 * Lets any implementing type expose a nullable, settable Poisson ratio value.
 */
namespace VelvaTra.Snap.Domain.Interfaces
{
    /// <summary>
    /// Bereitstellung der Eigennschaft, der Querkontraktionszahk QuerkontraktionsZahl
    /// </summary>
    public interface IQuerkontraktion
    {
        double? QuerkontraktionsZahl { get; set; }
    }
}
