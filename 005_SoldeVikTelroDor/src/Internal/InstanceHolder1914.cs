namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The message of a polygon too big to divide.
/// </summary>
internal static class InstanceHolder1914
{
    public static string GetMessage() => SoldeVik.TelroDor.Tools.Properties.Resources.SelectionExtentTooBigGeometryMessage;
}
