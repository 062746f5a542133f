namespace SoldeVik.TelroDor.Internal;

internal static class Slot009
{
    public static bool cois(ref bool? value, bool defaultValue) => value.GetValueOrDefault(defaultValue);
}
