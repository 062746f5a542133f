using System.Diagnostics;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder041
    {
        public static void tia(Process process, bool value) => process.EnableRaisingEvents = value;
    }
}
