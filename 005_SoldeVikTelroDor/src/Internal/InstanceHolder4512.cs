using SoldeVik.KML;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads an altitude mode.
/// </summary>
internal static class InstanceHolder4512
{
    public static AltitudeMode eepc(AltitudeOptions options) => options.AltitudeMode;
}
