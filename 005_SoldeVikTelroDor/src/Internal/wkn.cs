using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

internal static class wkn
{
    public static string dsva(CIMDataConnection connection) => FileTools.GetDatasetName(connection);
}
