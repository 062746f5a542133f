using System.Windows;
using System.Windows.Controls;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A data template selector's own choice for an item: the base selector picks none.
/// </summary>
internal static class StaticHolder291
{
    public static DataTemplate cwua(DataTemplateSelector selector, object item, DependencyObject container) => null;
}
