using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder28311
{
    public static Envelope CreateEnvelope(double xMin, double yMin, double xMax, double yMax, SpatialReference spatialReference) => EnvelopeBuilderEx.CreateEnvelope(xMin, yMin, xMax, yMax, spatialReference);
}
