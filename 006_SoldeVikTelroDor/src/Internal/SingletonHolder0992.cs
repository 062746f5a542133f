using System.Diagnostics;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0992
    {
        public static void rwz(string message) => Debug.WriteLine(message);
    }
}
