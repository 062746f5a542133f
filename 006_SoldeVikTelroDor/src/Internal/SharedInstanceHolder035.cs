using System.Diagnostics;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder035
    {
        public static void tho(ProcessStartInfo info, bool value) => info.CreateNoWindow = value;
    }
}
