using System.Windows;
using System.Windows.Input;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder23011
{
    public static void dlxt(UIElement element, KeyEventHandler handler) => element.KeyDown += handler;
}
