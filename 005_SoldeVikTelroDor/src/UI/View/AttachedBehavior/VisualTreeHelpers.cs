using System.Windows;
using System.Windows.Media;

namespace SoldeVik.TelroDor.UI.View.AttachedBehavior
{

static public class VisualTreeHelpers
{
    static public T? FindParent<T>(DependencyObject child) where T : DependencyObject
    {
        var parent = VisualTreeHelper.GetParent(child);
        while (parent != null && parent is not T)
            parent = VisualTreeHelper.GetParent(parent);
        return parent as T;
    }

    /// <summary>
    /// Returns the first child of the specified type found in the visual tree of the given parent.
    /// </summary>
    /// <typeparam name="T">The type of visual child to find.</typeparam>
    /// <param name="parent">The parent dependency object to search within.</param>
    /// <returns>The first visual child of the specified type, or null if not found.</returns>
    static public T? GetVisualChild<T>(DependencyObject parent) where T : Visual
    {
        T? child = default(T);

        var numVisuals = VisualTreeHelper.GetChildrenCount(parent);
        for (var i = 0; i < numVisuals; i++)
        {
            var v = (Visual)VisualTreeHelper.GetChild(parent, i);
            child = v as T;
            if (child != null)
            {
                break;
            }
            child = GetVisualChild<T>(v);
            if (child != null)
            {
                break;
            }
        }
        return child;
    }
}
}
