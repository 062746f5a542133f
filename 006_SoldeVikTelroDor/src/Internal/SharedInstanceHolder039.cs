using System.Diagnostics;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder039
    {
        public static Process thw() => new Process();
    }
}
