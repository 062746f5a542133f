using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0035
{
    public static void Invoke(EnvelopeBuilderEx builder, Envelope envelope) => builder.Union(envelope);
}
