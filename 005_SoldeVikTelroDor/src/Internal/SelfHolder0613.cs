using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder0613
{
    public static double dwam(Envelope extent) => extent.Width;
}
