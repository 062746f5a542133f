namespace SoldeVik.TelroDor.Internal;

internal static class ov
{
    public static bool edk(string text, ref int count) => int.TryParse(text, out count);
}
