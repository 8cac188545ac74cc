/*
 * Test-only stand-in for WPF's PresentationFramework (text inlines), so that view models whose
 * calculation paths name these types can run in the test host, which has no WPF runtime on Linux.
 * Holds only the members those paths reach.
 */
namespace System.Windows.Documents
{
    public abstract class Inline
    {
    }
}
