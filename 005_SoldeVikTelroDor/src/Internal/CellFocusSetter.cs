using System.Windows;

namespace SoldeVik.TelroDor.Internal;

internal static class CellFocusSetter
{
    public static bool dgrr(UIElement element) => element.Focus();
}
