using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The geometry type of a data source in the part's own geometry types (Unknown for a table).
/// </summary>
internal static class SingletonHolder34112
{
    public static SoldeVik.TelroDor.Objects.Geometry.GeometryType GetGeometryType(IDataSource source) =>
        source is IGeometryDataSource geometrySource
        && Enum.TryParse(geometrySource.ShapeType.ToString(), out SoldeVik.TelroDor.Objects.Geometry.GeometryType type)
            ? type
            : SoldeVik.TelroDor.Objects.Geometry.GeometryType.Unknown;
}
