namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The message of a cancelled run.
/// </summary>
internal static class InstanceHolder1924
{
    public static string GetMessage() => SoldeVik.TelroDor.Tools.Properties.Resources.SelectionExtentCancelledMessage;
}
