/*
 * Stand-in for the maker's window helpers (Telvibex.Common.Wpf.Helper): the application's main
 * window and the Win32 window style calls.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace Telvibex.Common.Wpf.Helper
{
    public static partial class WindowsHelper
    {
        /// <summary>The application's main window, or null when no application runs.</summary>
        public static Window GetAppMainWindow() => Application.Current?.MainWindow;

        [DllImport("user32.dll", SetLastError = true)]
        public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
    }
}
