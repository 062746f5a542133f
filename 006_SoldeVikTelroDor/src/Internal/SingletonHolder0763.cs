using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0763
    {
        public static FileNotFoundException CreateException(string message) => new FileNotFoundException(message);
    }
}
