using System.Windows.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder44510
{
    public static void dmon(BindingExpression expression) => expression.UpdateSource();
}
