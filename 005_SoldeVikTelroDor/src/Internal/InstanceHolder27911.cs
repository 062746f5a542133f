using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads an envelope's north.
/// </summary>
internal static class InstanceHolder27911
{
    public static double dtrs(Envelope envelope) => envelope.YMax;
}
