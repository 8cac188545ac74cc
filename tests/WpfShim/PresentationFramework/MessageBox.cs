/*
 * Test-only stand-in for WPF's MessageBox (PresentationFramework): shows nothing, answers OK and
 * keeps the last text, so that a test can read the notice a view model would have shown.
 */
namespace System.Windows
{
    public enum MessageBoxButton
    {
        OK = 0,
        OKCancel = 1,
        YesNoCancel = 3,
        YesNo = 4
    }

    public enum MessageBoxImage
    {
        None = 0,
        Error = 16,
        Question = 32,
        Warning = 48,
        Information = 64
    }

    public enum MessageBoxResult
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Yes = 6,
        No = 7
    }

    public static class MessageBox
    {
        public static string LastText { get; private set; }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            LastText = messageBoxText;
            return MessageBoxResult.OK;
        }
    }
}
