namespace SoldeVik.TelroDor.Internal;

internal static class LengthHelper
{
    public static int IndexOf(string text, string value) => text.IndexOf(value);
}
