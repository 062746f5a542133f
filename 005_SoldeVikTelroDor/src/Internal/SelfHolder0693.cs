namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The message shown when an output writes to one of its input's sources.
/// </summary>
internal static class SelfHolder0693
{
    public static string GetMessage() => SoldeVik.TelroDor.Tools.Properties.Resources.OutputMatchesInputMessage;
}
