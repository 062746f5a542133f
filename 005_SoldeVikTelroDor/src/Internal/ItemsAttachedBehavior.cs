/*
 * Attaches an ElementList to a framework element and, on that element's first Loaded event, copies
 * its DataContext into each ObservedElement in the list. GetItems creates and attaches an empty
 * list on first read, so callers can add items without setting one first.
 */
using System.Windows;

namespace SoldeVik.TelroDor.Internal;

internal sealed class ItemsAttachedBehavior : DependencyObject
{
    private static readonly DependencyProperty ItemsProperty = DependencyProperty.RegisterAttached(
        name: "ComboBoxParameters",
        propertyType: typeof(ElementList),
        ownerType: typeof(ItemsAttachedBehavior),
        defaultMetadata: new PropertyMetadata(null));

    private static void CopyDataContext(object sender, RoutedEventArgs e)
    {
        var element = (FrameworkElement)sender;
        // Unsubscribing makes the copy happen once, so later DataContext changes are not passed on
        // to the items.
        element.Loaded -= CopyDataContext;
        foreach (ObservedElement item in GetItems(element))
        {
            item.DataContext = element.DataContext;
        }
    }

    public static void SetItems(DependencyObject element, ElementList value)
    {
        element.SetValue(ItemsProperty, value);

        // The target must be a FrameworkElement, or this cast throws.
        var e = (FrameworkElement)element;
        e.Loaded += CopyDataContext;
    }

    public static ElementList GetItems(DependencyObject element)
    {
        var items = (ElementList)element.GetValue(ItemsProperty);
        if (items == null)
        {
            items = new ElementList();
            SetItems(element, items);
        }
        return items;
    }
}
