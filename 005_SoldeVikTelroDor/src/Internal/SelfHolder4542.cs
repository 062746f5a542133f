using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder4542
{
    public static Envelope dvry(SelectionParameters parameters) => parameters.Extent;
}
