/*
 * Test-only stand-in for WPF's WindowsBase: the type name that the program's bootstrapper names in
 * its signatures (CreateShell), so that the class loads in the test host, which has no WPF
 * runtime on Linux.
 */
namespace System.Windows
{
    public class DependencyObject
    {
    }
}
