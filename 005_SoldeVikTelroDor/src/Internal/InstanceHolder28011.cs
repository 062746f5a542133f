using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads an envelope's west.
/// </summary>
internal static class InstanceHolder28011
{
    public static double dtru(Envelope envelope) => envelope.XMin;
}
