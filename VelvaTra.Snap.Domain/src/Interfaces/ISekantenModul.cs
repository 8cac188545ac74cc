/*
 * Lets any implementing type expose a nullable, settable integer secant modulus.
 */
namespace VelvaTra.Snap.Domain.Interfaces
{
    /// <summary>
    /// Bereitstellung der Eigenschaft, des sekanten E-Modul/E0-Modul-Wert
    /// SekantenEModul
    /// </summary>
    public interface ISekantenModul
    {
        int? SekantenEModul { get; set; }
    }
}
