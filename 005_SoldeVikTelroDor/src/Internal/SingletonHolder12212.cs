using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Tells whether a geometry is empty.
/// </summary>
internal static class SingletonHolder12212
{
    public static bool IsEmptyGeometry(Geometry geometry) => geometry.IsEmpty;
}
