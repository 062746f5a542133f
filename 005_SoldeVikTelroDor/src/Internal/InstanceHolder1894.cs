namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The message of a polygon too small to divide.
/// </summary>
internal static class InstanceHolder1894
{
    public static string GetMessage() => SoldeVik.TelroDor.Tools.Properties.Resources.SelectionExtentTooSmallGeometryMessage;
}
