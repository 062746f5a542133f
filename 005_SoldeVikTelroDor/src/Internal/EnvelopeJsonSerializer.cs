using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Objects.Geometry;
using GeometryType = SoldeVik.TelroDor.Objects.Geometry.GeometryType;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Turns an envelope of the host into the part's IEnvelope (null for null).
/// </summary>
internal static class EnvelopeJsonSerializer
{
    public static IEnvelope FromEnvelope(Envelope envelope) => envelope is null ? null : new EnvelopeValue(envelope);

    public static IEnvelope ejwg(Envelope envelope) => FromEnvelope(envelope);

    public static IEnvelope ToEnvelope(Envelope envelope) => FromEnvelope(envelope);

    public static IEnvelope CreateIExtent(this Envelope envelope) => FromEnvelope(envelope);

    private sealed class EnvelopeValue(Envelope envelope) : IEnvelope, IValueWrapper<Envelope>
    {
        public Envelope Value => envelope;
        public double XMin => envelope.XMin;
        public double XMax => envelope.XMax;
        public double YMin => envelope.YMin;
        public double YMax => envelope.YMax;
        public double ZMin => envelope.ZMin;
        public double ZMax => envelope.ZMax;
        public double MMin => double.NaN;
        public double MMax => double.NaN;
        public double CenterX => (XMin + XMax) / 2;
        public double CenterY => (YMin + YMax) / 2;
        public double CenterZ => (ZMin + ZMax) / 2;
        public IEnvelope Extent => this;
        public ISpatialReference SpatialRef => envelope.SpatialReference.AsSpatialReference();
        public bool IsEmpty => envelope.IsEmpty;
        public GeometryType GeometryType => GeometryType.Envelope;
        public bool HasZ => envelope.HasZ;
        public bool IsMeasured => envelope.HasM;
        public int PartCount => envelope.IsEmpty ? 0 : 1;
    }
}
