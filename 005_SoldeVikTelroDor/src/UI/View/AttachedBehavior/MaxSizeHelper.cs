/*
 * Caps an element's MaxWidth at a fraction of the working area of the screen it is shown on, using
 * an attached multiplier. When the multiplier changes on an initialized element, the handler finds
 * a window handle through the element, a tooltip or popup placement target, or their visual
 * parents. It then reads that monitor's working area, converts it to device-independent units and
 * multiplies the width. Without a handle it uses the primary work area.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;

namespace SoldeVik.TelroDor.UI.View.AttachedBehavior;

public class MaxSizeHelper
{
    #region MaxWidthByScreenMultiplier

    public static readonly DependencyProperty MaxWidthByScreenMultiplierProperty =
        DependencyProperty.RegisterAttached("MaxWidthByScreenMultiplier", typeof(double), typeof(MaxSizeHelper),
            new PropertyMetadata(OnMaxWidthByScreenMultiplierPropertyChanged));

    public static double GetMaxWidthByScreenMultiplier(FrameworkElement element) => (double) element.GetValue(MaxWidthByScreenMultiplierProperty);

    public static void SetMaxWidthByScreenMultiplier(FrameworkElement element, double value) => element.SetValue(MaxWidthByScreenMultiplierProperty, value);

    /// <summary>
    /// Yields candidates in search order: the element, its placement target if any, its visual
    /// parent, then the target's parent. Entries may be null and are filtered by the caller.
    /// </summary>
    private static IEnumerable<UIElement?> GetHwndSourceElements(UIElement? element)
    {
        if (element == null)
            yield break;
        yield return element;

        // tooltip and popup placement targets are not part of the logical tree
        UIElement? placementTarget = null;
        if (element is ToolTip toolTip)
            yield return placementTarget = toolTip.PlacementTarget;
        else if (element is Popup popup)
            yield return placementTarget = popup.PlacementTarget;

        yield return VisualTreeHelpers.FindParent<UIElement>(element);
        if (placementTarget != null)
            yield return VisualTreeHelpers.FindParent<UIElement>(placementTarget);
    }

    private static void OnMaxWidthByScreenMultiplierPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
    {
        if (obj is not FrameworkElement element)
            return;
        // A value set before initialization is ignored, and this handler runs again only when the
        // value changes.
        if (!element.IsInitialized)
            return;
        var hwndSource = GetHwndSourceElements(element)
            .Where(e => e != null)
            .Select(e => (HwndSource?) PresentationSource.FromVisual(e!))
            .FirstOrDefault(h => h != null);
        Size size;
        if (hwndSource == null)
        {
            var workArea = SystemParameters.WorkArea;
            size = workArea.Size;
        }
        else
        {
            var workingArea = System.Windows.Forms.Screen.FromHandle(hwndSource.Handle).WorkingArea;
            // The working area is in device pixels; for example, 1920 wide at 150% scaling becomes
            // 1280, so a multiplier of 0.5 gives a MaxWidth of 640.
            var transform = hwndSource.CompositionTarget!.TransformFromDevice;
            size = (Size) transform.Transform(new Point(workingArea.Width, workingArea.Height));
        }
        element.MaxWidth = size.Width * (double) args.NewValue;
    }

    #endregion
}
