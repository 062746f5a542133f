namespace SoldeVik.TelroDor.Internal;

internal static class CharFormatter
{
    public static string erk(ref byte value, string format) => value.ToString(format);
}
