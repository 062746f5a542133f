using System.Windows;
using System.Windows.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder5094
{
    public static BindingExpression dlet(FrameworkElement element, DependencyProperty property) => element.GetBindingExpression(property);
}
