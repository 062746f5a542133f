using System.Text;

namespace SoldeVik.TelroDor.Internal;

internal static class HostInfo
{
    public static Encoding edq() => Encoding.UTF8;

    public static Encoding Invoke() => Encoding.UTF8;

    public static Encoding GetEncoding() => Encoding.UTF8;
}
