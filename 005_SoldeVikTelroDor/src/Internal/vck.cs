using System.Windows.Controls;

namespace SoldeVik.TelroDor.Internal;

internal static class vck
{
    public static KeyedControl<int, Control> dqew(int index, Control control) => new KeyedControl<int, Control>(index, control);
}
