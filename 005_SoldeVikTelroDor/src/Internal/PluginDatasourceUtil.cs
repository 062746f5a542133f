/*
 * Extension helpers that read a map member's CIM connection to decide whether it comes from a
 * plugin datasource and to pull paths out of its workspace connection string. All three extension
 * methods apply the same test. The connection must be a CIMStandardDataConnection whose workspace
 * connection string has values for both KEY and XTOOLS and splits into exactly two
 * semicolon-separated parts. Failing that test, or any exception, gives false or null.
 * CreatePluginDatastore separately builds a datastore from a datasource id and an absolute path.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data.PluginDatastore;
using ArcGIS.Desktop.Mapping;
using System;
using System.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class PluginDatasourceUtil
{
    /// <summary>
    /// The path must be absolute, or the Uri constructor throws.
    /// </summary>
    public static PluginDatastore CreatePluginDatastore(string a, string path)
    {
        return new PluginDatastore(new PluginDatasourceConnectionPath(a, new Uri(path, UriKind.Absolute)));
    }

    private static readonly string XTOOLS = "XTools";

    private static readonly string KEY = "Work";

    public static bool IsPluginDatasource(this MapMember a)
    {
        try
        {
            if ((a.GetCIMConnection() is CIMStandardDataConnection connection))
            {
                if (!(
                        connection is CIMStandardDataConnection &&
                        (connection.WorkspaceConnectionString.GetConnectionValue(PluginDatasourceUtil.KEY) != null) &&
                        (connection.WorkspaceConnectionString.GetConnectionValue(PluginDatasourceUtil.XTOOLS) != null) &&
                        connection.WorkspaceConnectionString.Split(';').Length == 2
                    ))
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            return true;
        }
        catch (Exception ex)
        {
            return false;
        }
    }

    public static string? GetPluginSourceUri(this MapMember a)
    {
        string? path;

        try
        {
            if ((a.GetCIMConnection() is CIMStandardDataConnection connection))
            {
                if (!(
                        connection is CIMStandardDataConnection &&
                        (connection.WorkspaceConnectionString.GetConnectionValue(PluginDatasourceUtil.KEY) != null) &&
                        (connection.WorkspaceConnectionString.GetConnectionValue(PluginDatasourceUtil.XTOOLS) != null) &&
                        connection.WorkspaceConnectionString.Split(';').Length == 2
                    ))
                {
                    return null;
                }
            }
            else
            {
                return null;
            }

            // The value is taken from the part that starts with XTOOLS, ignoring case. If no part
            // starts that way, the null-conditional chain yields null, which is then returned.
            path = connection.WorkspaceConnectionString
                    .Split(';')
                    .FirstOrDefault(p => p.StartsWith(PluginDatasourceUtil.XTOOLS, StringComparison.InvariantCultureIgnoreCase))?
                    .GetConnectionValue(PluginDatasourceUtil.XTOOLS);

            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
        }
        catch
        {
            return null;
        }

        return path;
    }

    /// <summary>
    /// Returns the KEY path, extended by the layer name for feature layers. If an exception is
    /// thrown after path has been set, the catch is empty and that uncombined KEY path is still
    /// returned.
    /// </summary>
    public static string? GetPluginLayerSource(this MapMember a)
    {
        string? path = null;

        try
        {
            if ((a.GetCIMConnection() is CIMStandardDataConnection connection))
            {
                if (!(
                        connection is CIMStandardDataConnection &&
                        (connection.WorkspaceConnectionString.GetConnectionValue(PluginDatasourceUtil.KEY) != null) &&
                        (connection.WorkspaceConnectionString.GetConnectionValue(PluginDatasourceUtil.XTOOLS) != null) &&
                        connection.WorkspaceConnectionString.Split(';').Length == 2
                    ))
                {
                    return null;
                }
            }
            else
            {
                return null;
            }

            // The value is taken from the part that starts with KEY, ignoring case.
            path = connection.WorkspaceConnectionString.Split(';')
                .FirstOrDefault(p => p.StartsWith(PluginDatasourceUtil.KEY, StringComparison.InvariantCultureIgnoreCase))?
                .GetConnectionValue(PluginDatasourceUtil.KEY);

            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            // Only feature layers get the layer name from ToShpPath and
            // GetPluginDatasourceLayerName appended; other map members return the KEY value alone.
            if (a is FeatureLayer featureLayer)
            {
                var lyrname = featureLayer.ToShpPath().GetPluginDatasourceLayerName();
                path = System.IO.Path.Combine(path, lyrname);
            }
        }
        catch
        {
        }

        return path;
    }
}
