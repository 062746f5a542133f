using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class StateStampSource
    {
        public static int GetCurrentThreadId() => Environment.CurrentManagedThreadId;
    }
}
