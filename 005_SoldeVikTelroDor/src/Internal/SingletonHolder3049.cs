using System.Windows.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder3049
{
    public static void dizf(BindingExpression expression) => expression.UpdateTarget();
}
