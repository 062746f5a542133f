using Gma.System.MouseKeyHook;

namespace SoldeVik.TelroDor.Internal;

// The machine-wide keyboard and mouse events the add-in holds while its module is loaded: TelroDorModule's Initialize
// starts them and its Uninitialize disposes them.
internal static class KeyboardHook
{
    private static IKeyboardMouseEvents current;

    public static IKeyboardMouseEvents Current => current ??= Hook.GlobalEvents();
}
