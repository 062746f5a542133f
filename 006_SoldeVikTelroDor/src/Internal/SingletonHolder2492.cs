using System.Text;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2492
    {
        public static byte[] sio(Encoding encoding, string text) => encoding.GetBytes(text);
    }
}
