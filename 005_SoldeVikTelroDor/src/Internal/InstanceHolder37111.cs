using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder37111
{
    public static void Invoke(EnvelopeBuilderEx builder) => builder.SetEmpty();

    public static void dtyu(MapPointBuilderEx builder) => builder.SetEmpty();
}
