namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Tells whether the KML export clips to its boundaries.
/// </summary>
internal static class InstanceHolder3952
{
    public static bool eeku(KmlExportSettings settings) => settings.UseBound;
}
