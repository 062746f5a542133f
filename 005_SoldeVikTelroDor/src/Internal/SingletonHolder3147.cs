using System.Windows;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder3147
{
    public static object dbjj(DependencyObject target, DependencyProperty property) => target.GetValue(property);
}
