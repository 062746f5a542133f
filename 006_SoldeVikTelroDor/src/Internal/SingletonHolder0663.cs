using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0663
    {
        public static FileNotFoundException CreateException() => new FileNotFoundException();
    }
}
