/*
 * Wraps ArcGIS envelopes as the program's own IEnvelope type, so other code can read extents
 * without touching the ArcGIS object. The extension method and Union both end in FromEnvelope.
 * FromEnvelope keeps the source envelope in the ValueHolder base and copies its bounds, Z and M
 * flags and tolerances into read-only properties. Union first builds an ArcGIS envelope from two
 * points and a converted spatial reference.
 */
namespace SoldeVik.TelroDor.Internal;

internal static class GeometryExtensions2
{
    extension(ArcGIS.Core.Geometry.Envelope envelope)
    {
        public IEnvelope ToGeometry() => GeometryExtensions2.EnvelopeGeometry.FromEnvelope(envelope);
    }

    /// <summary>
    /// Each point is converted with ToMapPoint and the reference with ToArcGisSpatialReference,
    /// which passes null through, so a null reference gives an envelope without one.
    /// </summary>
    public static IEnvelope Union(
        IAxisScale first,
        IAxisScale second,
        Objects.Geometry.ISpatialReference spatialReference)
        => GeometryExtensions2.EnvelopeGeometry.FromEnvelope(
            ArcGIS.Core.Geometry.EnvelopeBuilderEx.CreateEnvelope(
                first.ToMapPoint(),
                second.ToMapPoint(),
                spatialReference.ToArcGisSpatialReference()));

    internal class EnvelopeGeometry : ValueHolder<ArcGIS.Core.Geometry.Envelope>,
        IEnvelope, IGeometry, IEntity
    {
        public static IEnvelope
            FromEnvelope(ArcGIS.Core.Geometry.Envelope source)
        {
            GeometryExtensions2.EnvelopeGeometry o = new(source);
            o.XMin = source.XMin;
            o.YMin = source.YMin;
            o.XMax = source.XMax;
            o.YMax = source.YMax;
            o.MMin = source.MMin;
            o.MMax = source.MMax;
            o.ZMin = source.ZMin;
            o.ZMax = source.ZMax;
            // A missing spatial reference gives a tolerance of zero here and for XYTolerance
            // below, instead of failing on a null dereference.
            o.ZTolerance = source.SpatialReference?.ZTolerance ?? 0;
            o.MTolerance = source.SpatialReference?.MTolerance ?? 0;
            o.HasZ = source.HasZ;
            o.HasM = source.HasM;
            // AsSpatialReference is an extension member, so it can run on a null reference, and
            // FromSpatialReference then returns null.
            o.SpatialReference = source.SpatialReference.AsSpatialReference();
            o.GeometryType = Objects.Geometry.GeometryType.Envelope;
            o.XYTolerance = source.SpatialReference?.XYTolerance ?? 0;
            return o;
        }

        public IEnvelope AsGeometry => this;
        public Objects.Geometry.ISpatialReference SpatialReference { get; private set; }
        public Objects.Geometry.GeometryType GeometryType { get; private set; }
        public bool HasZ { get; private set; }
        public bool HasM { get; private set; }
        /// <summary>
        /// Always 4, whether or not HasZ or HasM is set.
        /// </summary>
        public int Dimension => 4;
        /// <summary>
        /// Unlike the copied properties, this is read from the wrapped envelope on every call.
        /// </summary>
        public bool IsEmpty3 => EnvelopeExtractor.GetGeometry<ArcGIS.Core.Geometry.Envelope>(this).IsEmpty;
        public double XMin { get; private set; }
        public double XMax { get; private set; }
        public double YMin { get; private set; }
        public double YMax { get; private set; }
        public double ZMin { get; private set; }
        public double ZMax { get; private set; }
        public double MMin { get; private set; }
        public double MMax { get; private set; }
        public double XYTolerance { get; private set; }
        public double ZTolerance { get; private set; }
        public double MTolerance { get; private set; }

        private EnvelopeGeometry(ArcGIS.Core.Geometry.Envelope source) : base(source) { }
    }
}
