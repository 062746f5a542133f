using System.Text;

namespace SoldeVik.TelroDor.Internal;

internal static class StringResolver
{
    public static string Invoke(Encoding encoding, byte[] bytes) => encoding.GetString(bytes);

    public static string GetString(Encoding encoding, byte[] bytes) => encoding.GetString(bytes);
}
