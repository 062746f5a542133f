using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Builds the part's spatial references from a well-known id or text through the host's builder.
/// </summary>
internal sealed class SpatialReferenceFactory
{
    public static SpatialReferenceFactory Instance { get; } = new SpatialReferenceFactory();

    public ISpatialReference CreateFromWkid(int wkid) => SpatialReferenceBuilder.CreateSpatialReference(wkid).ObtainProxy();

    public ISpatialReference CreateFromWkt(string wkt) => SpatialReferenceBuilder.CreateSpatialReference(wkt).ObtainProxy();
}
