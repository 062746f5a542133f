namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder04110
{
    public static string Transform(string text, string oldValue, string newValue) => text.Replace(oldValue, newValue);
}
