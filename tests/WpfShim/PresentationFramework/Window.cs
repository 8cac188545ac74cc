/*
 * Test-only stand-in for WPF's Window (PresentationFramework): the type name that the program's
 * interactor names in its signatures (Init), so that the class loads in the test host.
 */
namespace System.Windows
{
    public class Window : DependencyObject
    {
    }
}
