using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

internal static class wjy
{
    public static string dstw(CIMRasterBandDataConnection connection) => connection.RasterBandName;
}
