using System.Diagnostics;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder038
    {
        public static void thu(ProcessStartInfo info, string value) => info.Arguments = value;
    }
}
