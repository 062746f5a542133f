// Stand-in for the metro controls library: its element tree helper (the parent, one named child, or all children of a type, through
// the visual tree and, where an element has no visual parent, the logical tree).
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace SoldeVik.TelroDor.MahApps.Metro.Controls
{
    public static class TreeHelper
    {
        // The nearest ancestor of the type (not the element itself), or null.
        public static T TryFindParent<T>(this DependencyObject child) where T : DependencyObject
        {
            for (DependencyObject parent = GetParentObject(child); parent != null; parent = GetParentObject(parent))
                if (parent is T found)
                    return found;
            return null;
        }

        // The first descendant of the type with that name (any name when none is given), or null.
        public static T FindChild<T>(DependencyObject parent, string childName) where T : DependencyObject
        {
            if (parent == null)
                return null;
            foreach (DependencyObject child in GetChildren(parent, false))
            {
                if (child is T found && (string.IsNullOrEmpty(childName) || (child is FrameworkElement element && element.Name == childName)))
                    return found;
                T deeper = FindChild<T>(child, childName);
                if (deeper != null)
                    return deeper;
            }
            return null;
        }

        // Every descendant of the type, depth first.
        public static IEnumerable<T> FindChildren<T>(this DependencyObject source, bool forceUsingTheVisualTreeHelper = false) where T : DependencyObject
        {
            if (source == null)
                yield break;
            foreach (DependencyObject child in GetChildren(source, forceUsingTheVisualTreeHelper))
            {
                if (child is T found)
                    yield return found;
                foreach (T descendant in FindChildren<T>(child, forceUsingTheVisualTreeHelper))
                    yield return descendant;
            }
        }

        public static DependencyObject GetParentObject(this DependencyObject child)
        {
            if (child == null)
                return null;
            if (child is ContentElement content)
            {
                DependencyObject contentParent = ContentOperations.GetParent(content);
                return contentParent ?? (content as FrameworkContentElement)?.Parent;
            }
            DependencyObject parent = child is Visual || child is System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetParent(child) : null;
            return parent ?? (child as FrameworkElement)?.Parent;
        }

        private static IEnumerable<DependencyObject> GetChildren(DependencyObject parent, bool visualOnly)
        {
            if (!visualOnly && (parent is ContentElement || parent is FrameworkElement { IsLoaded: false }))
            {
                foreach (object child in LogicalTreeHelper.GetChildren(parent))
                    if (child is DependencyObject element)
                        yield return element;
                yield break;
            }
            if (parent is Visual || parent is System.Windows.Media.Media3D.Visual3D)
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
                    yield return VisualTreeHelper.GetChild(parent, i);
        }
    }
}
