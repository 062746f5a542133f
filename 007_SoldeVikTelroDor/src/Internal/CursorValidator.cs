using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Checks the native engine's state after each call made through a native invoker.
/// </summary>
internal static class CursorValidator
{
    public static void Check()
    {
        CursorState state = SessionFactory.ecs().GetLastState();
        if (state != CursorState.Ok)
            throw new InvalidOperationException(state.ToString());
    }
}
