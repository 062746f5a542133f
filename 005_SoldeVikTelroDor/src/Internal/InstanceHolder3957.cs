using System.Windows;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder3957
{
    public static object csnu(DependencyObject target, DependencyProperty property) => target.GetValue(property);
}
