/*
 * Declares a public class that has no members.
 */
namespace Telvibex.Standard.VelvaTra
{
    public class EingabeAbhaengigkeiten
    {
    }
}
