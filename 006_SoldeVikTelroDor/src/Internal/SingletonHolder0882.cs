using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0882
    {
        public static MemoryStream rwd() => new MemoryStream();
    }
}
