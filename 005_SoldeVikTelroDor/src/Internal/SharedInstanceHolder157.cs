namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The message of a fill holes run that met features with no geometry.
/// </summary>
internal static class SharedInstanceHolder157
{
    public static string CreateConfigErrorMessage() => SoldeVik.TelroDor.Tools.Properties.Resources.FillHoles_NullGeometryMessage;
}
