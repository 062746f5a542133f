using System.Diagnostics;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder033
    {
        public static ProcessStartInfo thk() => new ProcessStartInfo();
    }
}
