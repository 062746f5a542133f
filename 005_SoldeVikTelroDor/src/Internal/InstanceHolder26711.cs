using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder26711
{
    public static Envelope Invoke(EnvelopeBuilderEx builder) => builder.ToGeometry();
}
