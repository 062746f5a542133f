namespace SoldeVik.TelroDor.Internal;

internal static class Slot068
{
    public static bool cong(string first, string second) => string.Equals(first, second);
}
