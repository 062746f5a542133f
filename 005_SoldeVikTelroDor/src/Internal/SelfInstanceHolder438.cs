namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the text of a case-insensitive key.
/// </summary>
internal static class SelfInstanceHolder438
{
    public static string GetText(ref CaseInsensitiveKey key) => key.Text;
}
