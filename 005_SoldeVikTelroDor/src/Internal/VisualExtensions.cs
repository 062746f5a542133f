/*
 * Reads the horizontal and vertical device scale (the DPI factor) for a visual. The value comes
 * from the composition target of the visual's window, or of the visual itself when no window hosts
 * it.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace SoldeVik.TelroDor.Internal;

internal static class VisualExtensions
{
    private static Matrix? TransformToVisualCore(this Visual v)
    {
        Visual v2 = Window.GetWindow(v) ?? v;
        var target = PresentationSource.FromDependencyObject(v2);
        if (target != null && target.CompositionTarget != null)
        {
            return target.CompositionTarget.TransformToDevice;
        }
        return null;
    }

    public static double GetRootScaleX(this Visual v)
    {
        if (v is null) throw new ArgumentNullException(nameof(v));
        var m = v.TransformToVisualCore();
        if (!m.HasValue)
        {
            // NaN signals that the visual has no presentation source yet, for example before it is
            // shown. Callers must test for it with double.IsNaN, since NaN never equals itself.
            return Double.NaN;
        }
        return m.GetValueOrDefault().M11;
    }

    public static double GetRootScaleY(this Visual v)
    {
        if (v is null) throw new ArgumentNullException(nameof(v));
        var m = v.TransformToVisualCore();
        if (!m.HasValue)
        {
            return Double.NaN;
        }
        return m.GetValueOrDefault().M22;
    }
}
