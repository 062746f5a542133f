using System.Diagnostics;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder036
    {
        public static void thq(ProcessStartInfo info, string value) => info.WorkingDirectory = value;
    }
}
