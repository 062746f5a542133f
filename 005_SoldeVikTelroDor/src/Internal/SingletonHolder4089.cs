namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The geometry type of a source with geometry.
/// </summary>
internal static class SingletonHolder4089
{
    public static SoldeVik.TelroDor.Objects.Geometry.GeometryType GetGeometryType(IGeometryDataSource source) => source.ShapeType;
}
