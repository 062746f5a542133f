using System;
using System.Diagnostics;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder087
    {
        public static void tlq(Process process, EventHandler handler) => process.Exited -= handler;
    }
}
