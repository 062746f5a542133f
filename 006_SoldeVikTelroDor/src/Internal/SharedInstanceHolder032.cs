using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder032
    {
        public static FileNotFoundException thi(string message, string fileName) => new FileNotFoundException(message, fileName);
    }
}
