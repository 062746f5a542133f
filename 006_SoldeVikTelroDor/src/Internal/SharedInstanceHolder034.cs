using System.Diagnostics;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder034
    {
        public static void thm(ProcessStartInfo info, bool value) => info.UseShellExecute = value;
    }
}
