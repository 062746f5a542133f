using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder00914
{
    public static string dswy(CIMRasterBandDataConnection connection) => connection.RasterBandName;
}
