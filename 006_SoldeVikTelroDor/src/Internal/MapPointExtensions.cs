using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    // A point's box grown by a distance, a box with its corners in order, and the vertices of any geometry.
    internal static class MapPointExtensions
    {
        public static Envelope ToEnvelope(this MapPoint point, double distance) =>
            EnvelopeBuilderEx.CreateEnvelope(new Coordinate3D(point.X - distance, point.Y - distance, 0), new Coordinate3D(point.X + distance, point.Y + distance, 0), point.SpatialReference);

        public static Envelope Normalize(this Envelope envelope) => envelope.XMin <= envelope.XMax && envelope.YMin <= envelope.YMax
            ? envelope
            : EnvelopeBuilderEx.CreateEnvelope(new Coordinate3D(System.Math.Min(envelope.XMin, envelope.XMax), System.Math.Min(envelope.YMin, envelope.YMax), 0),
                new Coordinate3D(System.Math.Max(envelope.XMin, envelope.XMax), System.Math.Max(envelope.YMin, envelope.YMax), 0), envelope.SpatialReference);

        public static IEnumerable<MapPoint> GetPoints(this Geometry geometry) => geometry switch
        {
            MapPoint point => new[] { point },
            Multipoint multipoint => multipoint.Points,
            Multipart multipart => multipart.Points,
            _ => new MapPoint[0]
        };
    }
}
