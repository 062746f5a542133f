using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder271
{
    public static void ebco(ExtentSettings2 settings, Envelope extent) => settings.Extent = extent;
}
