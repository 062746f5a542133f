using System;
using System.Diagnostics;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder044
    {
        public static void tig(Process process, EventHandler handler) => process.Exited += handler;
    }
}
