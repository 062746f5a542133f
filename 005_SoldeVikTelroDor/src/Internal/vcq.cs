using System.Windows;

namespace SoldeVik.TelroDor.Internal;

internal static class vcq
{
    public static void dqfi(AttachableBehavior behavior, DependencyObject target) => behavior.Attach(target);
}
