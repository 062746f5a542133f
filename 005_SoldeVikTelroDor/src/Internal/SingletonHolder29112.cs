using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Splits a polyline at a point.
/// </summary>
internal static class SingletonHolder29112
{
    public static Geometry dyeq(IGeometryEngine engine, Multipart multipart, MapPoint splitPoint, bool projectOnto, bool createPart, out bool splitOccurred, out int partIndex, out int segmentIndex) => engine.SplitAtPoint(multipart, splitPoint, projectOnto, createPart, out splitOccurred, out partIndex, out segmentIndex);
}
