using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0594
    {
        public static Envelope CreateEnvelope(double xMin, double yMin, double xMax, double yMax, SpatialReference spatialReference) =>
            EnvelopeBuilderEx.CreateEnvelope(new Coordinate3D(xMin, yMin, 0), new Coordinate3D(xMax, yMax, 0), spatialReference);
    }
}
