using System.Windows;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder3157
{
    public static void dbjl(DependencyObject target, DependencyProperty property, object value) => target.SetValue(property, value);
}
