using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder1754
{
    public static Envelope feye(ExtentSettings settings) => settings.Extent;
}
