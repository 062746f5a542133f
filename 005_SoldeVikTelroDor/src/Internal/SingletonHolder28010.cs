using System.Windows;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder28010
{
    public static bool dklz(UIElement element) => element.Focusable;
}
