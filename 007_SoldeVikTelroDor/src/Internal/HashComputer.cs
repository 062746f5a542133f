using System.Text;

namespace SoldeVik.TelroDor.Internal;

internal static class HashComputer
{
    public static byte[] GetBytes(Encoding encoding, string value) => encoding.GetBytes(value);

}
