using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the extent of the triangulation codec.
/// </summary>
internal static class SingletonHolder1914
{
    public static void fezk(GeometryStreamSerializer serializer, Envelope3 extent) => serializer.SetSpatialReference(extent);
}
