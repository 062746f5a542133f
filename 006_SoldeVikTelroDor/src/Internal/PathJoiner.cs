using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class PathJoiner
    {
        public static string Join(string first, string second) => Path.Combine(first, second);
    }
}
