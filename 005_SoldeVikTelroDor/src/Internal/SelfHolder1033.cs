using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the unit of a buffer cursor's tolerance.
/// </summary>
internal static class SelfHolder1033
{
    public static void SetUnit(GeometryBufferCursor cursor, Unit unit) => cursor.DistanceUnit = unit;
}
