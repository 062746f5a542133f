using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The point at a distance (or ratio) along a line.
/// </summary>
internal static class LineMidpointResolver
{
    public static MapPoint dzos(IGeometryEngine engine, Multipart line, double distanceAlong, bool asRatio, double offset, SegmentExtensionType extensionType) =>
        engine.MovePointAlongLine(line, distanceAlong, asRatio, offset, extensionType);
}
