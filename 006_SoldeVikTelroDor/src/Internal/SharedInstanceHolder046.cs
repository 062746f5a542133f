using System.Diagnostics;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder046
    {
        public static bool tik(Process process, int milliseconds) => process.WaitForExit(milliseconds);
    }
}
