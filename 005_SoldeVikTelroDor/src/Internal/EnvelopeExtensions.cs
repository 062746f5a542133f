using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// An envelope's lower left corner, and the envelope moved to put it at a point (the grid tools' raster extents).
/// </summary>
internal static class EnvelopeExtensions
{
    public static Coordinate2D GetCoord2D(this Envelope envelope) => new Coordinate2D(envelope.XMin, envelope.YMin);

    public static Envelope MoveTo(Envelope envelope, double x, double y) =>
        EnvelopeBuilderEx.CreateEnvelope(x, y, x + envelope.Width, y + envelope.Height, envelope.SpatialReference);

    public static Envelope MoveLowerLeftTo(this Envelope envelope, double x, double y) => MoveTo(envelope, x, y);
}
