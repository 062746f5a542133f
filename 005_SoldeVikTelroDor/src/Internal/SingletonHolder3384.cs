using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder3384
{
    public static Envelope ffks(ExportOptions4 settings) => settings.Extent;
}
