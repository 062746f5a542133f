/*
 * Reads the screen's horizontal DPI from a desktop-wide Graphics object that is disposed right
 * after.
 */
using System;
using System.Drawing;

namespace SoldeVik.TelroDor.Internal;

internal static class DpiHelper
{
    public const float DefaultDpi = 72f;

    public static float GetScreenDpi()
    {
        using Graphics graphics = Graphics.FromHwnd(IntPtr.Zero);
        return graphics.DpiX;
    }
}
