namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The message of an input that holds no usable polygon.
/// </summary>
internal static class InstanceHolder1874
{
    public static string GetMessage() => SoldeVik.TelroDor.Tools.Properties.Resources.SelectionExtentInvalidInputMessage;
}
