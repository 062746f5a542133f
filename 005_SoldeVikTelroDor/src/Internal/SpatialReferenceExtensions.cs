/*
 * Converts between ArcGIS spatial references and the program's ISpatialReference in both
 * directions. Building from a WKID, from a WKT string or from an existing ArcGIS object all goes
 * through FromSpatialReference. That method keeps the ArcGIS object in the ValueHolder base and
 * copies its identifiers, name, kind flags and XY tolerance. ToArcGisSpatialReference recovers the
 * stored object through EnvelopeExtractor.GetValue.
 */
namespace SoldeVik.TelroDor.Internal;

internal static class SpatialReferenceExtensions
{
    extension(ArcGIS.Core.Geometry.SpatialReference spatialReference)
    {
        public Objects.Geometry.ISpatialReference AsSpatialReference()
            => SpatialReferenceExtensions.SpatialReferenceInfo.FromSpatialReference(spatialReference);
    }

    extension(Objects.Geometry.ISpatialReference spatialReference)
    {
        // Null maps to null, matching FromSpatialReference, so a missing reference stays missing
        // when converted in either direction.
        public ArcGIS.Core.Geometry.SpatialReference ToArcGisSpatialReference()
            => spatialReference switch
            {
                null => null,
                _ => EnvelopeExtractor.GetValue<ArcGIS.Core.Geometry.SpatialReference>(spatialReference)
            };
    }

    public static Objects.Geometry.ISpatialReference FromWkid(int wkId)
        => SpatialReferenceExtensions.SpatialReferenceInfo.FromSpatialReference(
            ArcGIS.Core.Geometry.SpatialReferenceBuilder.CreateSpatialReference(wkId));

    public static Objects.Geometry.ISpatialReference FromWkt(string wkt)
        => SpatialReferenceExtensions.SpatialReferenceInfo.FromSpatialReference(
            ArcGIS.Core.Geometry.SpatialReferenceBuilder.CreateSpatialReference(wkt));

    internal class SpatialReferenceInfo : ValueHolder<ArcGIS.Core.Geometry.SpatialReference>,
        Objects.Geometry.ISpatialReference, IEntity, INamed
    {
        public static Objects.Geometry.ISpatialReference
            FromSpatialReference(ArcGIS.Core.Geometry.SpatialReference source)
        {
            // Returning null instead of a wrapper lets envelope conversion handle geometries that
            // have no spatial reference.
            if (source is null) return null;
            SpatialReferenceExtensions.SpatialReferenceInfo o = new(source);
            o.Wkt = source.Wkt;
            o.WkId = source.Wkid;
            o.LatestWkId = source.LatestWkid;
            o.Name = source.Name;
            o.IsGeographic = source.IsGeographic;
            o.IsProjected = source.IsProjected;
            o.IsUnknown = source.IsUnknown;
            o.XYTolerance = source.XYTolerance;
            return o;
        }

        /// <summary>
        /// The constructor and every property setter are private, so values are fixed once the
        /// factory has copied them.
        /// </summary>
        private SpatialReferenceInfo(ArcGIS.Core.Geometry.SpatialReference source) : base(source) { }

        public string Wkt { get; private set; }
        public int WkId { get; private set; }
        public int LatestWkId { get; private set; }
        public string Name { get; private set; }
        public bool IsUnknown { get; private set; }
        public bool IsGeographic { get; private set; }
        public bool IsProjected { get; private set; }
        public double XYTolerance { get; private set; }
    }
}
