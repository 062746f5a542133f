namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder4747
{
    public static string cuhw(string text) => text.Trim();
}
