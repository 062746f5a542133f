/*
 * Holds two dependency property identifiers for a window's maximize and minimize options, plus
 * Win32 imports that read and write a window's style bits, where those title-bar buttons are
 * single flags.
 */
namespace ObriNo.Licensing.Desktop.Manager.Toolkit
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows;

    public static class WindowCustomizer
    {
        public static readonly DependencyProperty CanMaximize;
        public static readonly DependencyProperty CanMinimize;

        public static class WindowHelper
        {
            private const int GWL_STYLE = -16;
            /// <summary>
            /// Win32 style flags; clearing one in the GWL_STYLE value and writing it back with
            /// SetWindowLong removes that title-bar button.
            /// </summary>
            private const int WS_MAXIMIZEBOX = 0x10000;
            private const int WS_MINIMIZEBOX = 0x20000;

            [DllImport("User32.dll", EntryPoint="GetWindowLong")]
            private static extern int GetWindowLong(IntPtr hWnd, int nIndex);
            [DllImport("User32.dll", EntryPoint="SetWindowLong")]
            private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
        }
    }
}
