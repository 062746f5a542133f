using System.Windows;

namespace SoldeVik.TelroDor.Internal;

internal static class vcj
{
    public static KeyedControl<int, DependencyObject> dqeu(int index, DependencyObject control) => new KeyedControl<int, DependencyObject>(index, control);
}
