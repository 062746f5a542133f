using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder089
    {
        public static void tlu(Action<bool> callback, bool value) => callback(value);
    }
}
