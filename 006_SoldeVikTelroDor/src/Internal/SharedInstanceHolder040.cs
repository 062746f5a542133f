using System.Diagnostics;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder040
    {
        public static void thy(Process process, ProcessStartInfo info) => process.StartInfo = info;
    }
}
