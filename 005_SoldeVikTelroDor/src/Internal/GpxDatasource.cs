/*
 * Opens a plugin datastore for an absolute path through the datasource identified by
 * PluginDatasourceID; a relative path makes the Uri constructor throw.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.PluginDatastore;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

internal static class GpxDatasource
{
    public const string PluginDatasourceID = "XTools_GPX_Plugin_Datasource";

    public static PluginDatastore CreateGpxDatastore(string path)
    {
        return new PluginDatastore(new PluginDatasourceConnectionPath(PluginDatasourceID, new System.Uri(path, System.UriKind.Absolute)));
    }
}
