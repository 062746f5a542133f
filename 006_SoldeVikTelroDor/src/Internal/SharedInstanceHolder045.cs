using System.Diagnostics;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder045
    {
        public static bool tii(Process process) => process.Start();
    }
}
