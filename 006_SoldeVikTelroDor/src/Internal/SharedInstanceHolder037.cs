using System.Diagnostics;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder037
    {
        public static void ths(ProcessStartInfo info, string value) => info.FileName = value;
    }
}
