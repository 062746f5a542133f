namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The progress message while an existing output is deleted.
/// </summary>
internal static class ToolRequestProvider
{
    public static string Get() => Properties.Resources.MsgDeletingExisting;
}
