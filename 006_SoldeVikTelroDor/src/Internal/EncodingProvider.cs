using System.Text;

namespace SoldeVik.TelroDor.Internal
{
    internal static class EncodingProvider
    {
        public static Encoding nkx() => Encoding.UTF8;
    }
}
