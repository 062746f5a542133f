using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A spatial reference's text form: its well-known text.
/// </summary>
internal static class SpatialReferenceName
{
    public static string evgn(ISpatialReference spatialReference) => spatialReference.Wkt;
}
