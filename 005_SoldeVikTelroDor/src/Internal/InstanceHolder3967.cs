using System.Windows;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder3967
{
    public static void csnw(DependencyObject target, DependencyProperty property, object value) => target.SetValue(property, value);
}
