namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The message of an input that is no polygon.
/// </summary>
internal static class InstanceHolder1904
{
    public static string GetMessage() => SoldeVik.TelroDor.Tools.Properties.Resources.SelectionExtentNotAPolygonMessage;
}
