using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads an envelope's south.
/// </summary>
internal static class InstanceHolder28111
{
    public static double dtrw(Envelope envelope) => envelope.YMin;
}
