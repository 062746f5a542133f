/*
 * Imports the Win32 GDI DeleteObject function, which frees a GDI object handle. SetLastError lets
 * Marshal.GetLastWin32Error report why a call failed.
 */
using System;
using System.Runtime.InteropServices;

namespace Licensing
{
    internal static class NativeGdi
    {
        [DllImport("gdi32.dll", EntryPoint = "DeleteObject", SetLastError = true)]
        private static extern bool DeleteObject(IntPtr handle);
    }
}
