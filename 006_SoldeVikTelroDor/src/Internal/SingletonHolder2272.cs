using System.Text;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2272
    {
        public static string sgw(Encoding encoding, byte[] bytes) => encoding.GetString(bytes);
    }
}
