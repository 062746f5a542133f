/*
 * Opens a plugin datastore for an absolute path through the datasource identified by
 * PluginDatasourceID, delegating to PluginDatasourceUtil.CreatePluginDatastore.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.PluginDatastore;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

internal static class TabReaderDatasource
{
    public const string PluginDatasourceID = "TabReader_Plugin_Datasource";

    public static PluginDatastore CreateTabReaderDatastore(string path)
    {
        return PluginDatasourceUtil.CreatePluginDatastore(PluginDatasourceID, path);
    }
}
