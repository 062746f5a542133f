using SoldeVik.KML;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the altitude mode.
/// </summary>
internal static class InstanceHolder3572
{
    public static void eehw(AltitudeOptions options, AltitudeMode mode) => options.AltitudeMode = mode;
}
