/*
 * Resolves ArcGIS CIM data connections of map members and layer definitions into a workspace
 * factory, connection string, dataset type, data source name and file system path. Nested
 * relationship query table connections and XY event connections are first reduced to a leaf
 * connection by UnwrapConnection, so the type switches in the query methods read their fields from
 * that leaf. GetDataSourcePath sends each connection type to a private builder that joins a
 * workspace path with dataset names, and relative paths are resolved against the optional
 * workspaceType argument, which is passed on as a base folder. AreSameWorkspace chains the other
 * helpers to compare two connections step by step.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal
{
    internal static class DataConnectionExtensions
    {
        /// <summary>
        /// Gets the data connection associated with this map member.
        /// </summary>
        public static CIMDataConnection GetMapMemberConnection(this MapMember member)
        {
            // A null member yields null without calling GetDataConnection.
            CIMDataConnection connection = member is not null ? member.GetDataConnection() : null;
            if (connection is null)
            {
                return null;
            }

            // Callers receive the leaf connection, not a relationship or XY event wrapper.
            return connection.UnwrapConnection();
        }

        /// <summary>
        /// Gets the leaf node data connection of a (possibly nested)
        /// relationship query table data connection.
        /// </summary>
        public static CIMDataConnection UnwrapConnection(this CIMDataConnection connection)
        {
            // Only the source side is followed, so a relation whose SourceTable is itself a
            // relation keeps descending and destination tables are ignored: rel(rel(A, B), C) ends
            // at A.
            while (connection is CIMRelQueryTableDataConnection relation)
            {
                connection = relation.SourceTable;
            }

            // The XY event check runs once, after the loop, so its SourceData is returned as it
            // is, without further unwrapping; a null connection falls to the default arm and stays
            // null.
            return connection switch
            {
                CIMXYEventDataConnection xy => xy.SourceData,
                _ => connection
            };
        }

        /// <summary>
        /// Unlike UnwrapConnection, this visits both sides of every relation, source before
        /// destination and depth first, yielding lazily: rel(rel(A, B), xy(C)) yields A, B, then C.
        /// </summary>
        public static IEnumerable<CIMDataConnection> EnumerateConnections(this CIMDataConnection connection)
        {
            switch (connection)
            {
                case CIMRelQueryTableDataConnection relation:
                {
                    foreach (var item in relation.SourceTable.EnumerateConnections())
                    {
                        yield return item;
                    }

                    foreach (var item in relation.DestinationTable.EnumerateConnections())
                    {
                        yield return item;
                    }

                    break;
                }

                case CIMXYEventDataConnection xy:
                {
                    yield return xy.SourceData;
                    break;
                }

                default:
                {
                    yield return connection;
                    break;
                }
            }
        }

        /// <summary>
        /// Unwrapping first means relation and XY wrappers report the workspace of their leaf
        /// source; only the four listed types carry workspace fields, and any other type gets
        /// Raster with an empty string.
        /// </summary>
        public static (WorkspaceFactory, string) GetWorkspaceInfo(this CIMDataConnection connection)
        {
            connection = connection.UnwrapConnection();

            switch (connection)
            {
                case CIMStandardDataConnection standard:
                    return (standard.WorkspaceFactory, standard.WorkspaceConnectionString);
                case CIMFeatureDatasetDataConnection feature:
                    return (feature.WorkspaceFactory, feature.WorkspaceConnectionString);
                case CIMRasterBandDataConnection band:
                    return (band.WorkspaceFactory, band.WorkspaceConnectionString);
                case CIMSqlQueryDataConnection sql:
                    return (sql.WorkspaceFactory, sql.WorkspaceConnectionString);

                default:
                    return (WorkspaceFactory.Raster, string.Empty);
            }
        }

        /// <summary>
        /// Types without a DatasetType field fall back to feature class, after the same unwrapping
        /// as GetWorkspaceInfo.
        /// </summary>
        public static esriDatasetType GetDatasetType(this CIMDataConnection connection)
        {
            connection = connection.UnwrapConnection();

            return connection switch
            {
                CIMStandardDataConnection standard => standard.DatasetType,
                CIMFeatureDatasetDataConnection feature => feature.DatasetType,
                CIMRasterBandDataConnection band => band.DatasetType,
                CIMSqlQueryDataConnection sql => sql.DatasetType,

                _ => esriDatasetType.esriDTFeatureClass
            };
        }

        /// <summary>
        /// A raster band reports its band name rather than its dataset, and a KML connection
        /// reports the second part that PathSplitter.Split returns for its URI; unlisted types give
        /// an empty string.
        /// </summary>
        public static string GetDataSourceName(this CIMDataConnection connection)
        {
            connection = connection.UnwrapConnection();

            string text = connection switch
            {
                CIMStandardDataConnection standard => standard.Dataset,
                CIMFeatureDatasetDataConnection feature => feature.Dataset,
                CIMRasterBandDataConnection band => band.RasterBandName,
                CIMSqlQueryDataConnection sql => sql.Dataset,
                CIMKMLDataConnection kml => PathSplitter.Split(kml.KMLURI).Item2,

                _ => string.Empty
            };

            return text;
        }

        /// <summary>
        /// A null string is treated as empty, so ExtractBetween always receives a string; each
        /// property uses its own decoded start marker, and all four share the same decoded end
        /// marker.
        /// </summary>
        public static ConnectionInfo ParseConnectionInfo(string? ogrString)
        {
            if (ogrString is null)
            {
                ogrString = string.Empty;
            }

            return new ConnectionInfo
            {
                Server = ogrString.ExtractBetween(StringResourceDecoder.Decrypt("", 58943), StringResourceDecoder.Decrypt("", 61920), true, false),
                Database = ogrString.ExtractBetween(StringResourceDecoder.Decrypt("", 63619), StringResourceDecoder.Decrypt("", 61920), true, false),
                Version = ogrString.ExtractBetween(StringResourceDecoder.Decrypt("", 59230), StringResourceDecoder.Decrypt("", 61920), true, false),
                Instance = ogrString.ExtractBetween(StringResourceDecoder.Decrypt("", 61033), StringResourceDecoder.Decrypt("", 61920), true, false)
            };
        }

        /// <summary>
        /// Checks run from cheapest to most specific: factory, dataset type, parsed Server, parsed
        /// Database, then data source name; the first mismatch returns false, and Version and
        /// Instance are never compared.
        /// </summary>
        public static bool AreSameWorkspace(this CIMDataConnection connection, CIMDataConnection other)
        {
            (WorkspaceFactory factory1, string path1) = connection.GetWorkspaceInfo();
            (WorkspaceFactory factory2, string path2) = other.GetWorkspaceInfo();
            if (factory1 != factory2) { return false; }

            if (connection.GetDatasetType() != other.GetDatasetType()) { return false; }

            ConnectionInfo info1 = ParseConnectionInfo(path1);
            ConnectionInfo info2 = ParseConnectionInfo(path2);

            if (!string.Equals(info1.Server, info2.Server, StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }

            if (!string.Equals(info1.Database, info2.Database, StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }

            string s1 = connection.GetDataSourceName();
            string s2 = other.GetDataSourceName();
            if (factory1 == WorkspaceFactory.Shapefile)
            {
                s1 = s1.ToUpperInvariant();
                s2 = s2.ToUpperInvariant();
            }

            // The name comparison ignores case for every factory.
            if (!string.Equals(s1, s2, StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the data connection of a layer or standalone table definition.
        /// </summary>
        public static CIMDataConnection GetLayerDataConnection(this CIMObject definition)
        {
            // Feature layers keep their connection on their FeatureTable, while the other listed
            // types hold it directly; any other definition, including null, gives null.
            CIMDataConnection connection = definition switch
            {
                CIMBasicFeatureLayer feature => feature.FeatureTable.DataConnection,
                CIMKMLLayer kml => kml.DataConnection,
                CIMLASDatasetLayer las => las.DataConnection,
                CIMMosaicLayer mosaic => mosaic.DataConnection,
                CIMNetworkDatasetLayer network => network.DataConnection,
                CIMParcelFabricLayer fabric => fabric.DataConnection,
                CIMParcelLayer parcel => parcel.DataConnection,
                CIMRasterLayer raster => raster.DataConnection,
                CIMTerrainLayer terrain => terrain.DataConnection,
                CIMTinLayer tin => tin.DataConnection,
                CIMTopologyLayer topo => topo.DataConnection,
                CIMStandaloneTable table => table.DataConnection,

                _ => null
            };

            return connection;
        }

        /// <summary>
        /// No unwrapping happens here: XY event connections recurse into their source data, while
        /// relationship query table connections and unlisted types give null.
        /// </summary>
        public static string? GetDataSourcePath(this CIMDataConnection connection, string? workspaceType = null)
        {
            string? text = connection switch
            {
                CIMStandardDataConnection standard => standard.GetStandardPath(workspaceType),
                CIMFeatureDatasetDataConnection feature => feature.GetFeatureDatasetPath(workspaceType),
                CIMRasterBandDataConnection band => band.GetRasterBandPath(workspaceType),
                CIMSqlQueryDataConnection sql => sql.GetSqlQueryPath(workspaceType),
                CIMKMLDataConnection kml => kml.GetKmlPath(workspaceType),
                CIMXYEventDataConnection xy => xy.GetXYEventPath(workspaceType),

                _ => null
            };

            return text;
        }

        /// <summary>
        /// Three cases: Access builds the workspace from ConnectionInfo.ToString(), Custom joins
        /// the custom path and dataset with a decoded separator, and all others combine the
        /// database path with the dataset.
        /// </summary>
        private static string? GetStandardPath(this CIMStandardDataConnection connection, string? workspaceType)
        {
            (WorkspaceFactory factory, string path) = connection.GetWorkspaceInfo();

            string dataset = connection.Dataset;

            bool isLegacyAccessConnection = factory == WorkspaceFactory.Access;
            if (isLegacyAccessConnection)
            {
                return Path.Combine(ParseConnectionInfo(path).ToString(), dataset);
            }
            else if (factory == WorkspaceFactory.Custom)
            {
                return string.Concat(GetCustomPath(path), StringResourceDecoder.Decrypt("", 62463), dataset);
            }

            // GetWorkspaceInfo has already unwrapped the connection, so path is the leaf's
            // connection string.
            path = Path.Combine(GetDatabasePath(path, workspaceType), dataset);
            if (factory == WorkspaceFactory.Shapefile)
            {
                // Only shapefile workspaces get a file extension appended.
                path = UpdateExtension(connection, path);
            }

            return path;
        }

        /// <summary>
        /// Makes the same three-way choice as GetStandardPath but returns only the workspace part,
        /// which the feature dataset, raster band and SQL query builders extend.
        /// </summary>
        private static string? GetWorkspacePath(CIMDataConnection connection, string? workspaceType)
        {
            (WorkspaceFactory factory, string path) = connection.GetWorkspaceInfo();
            bool isLegacyAccessConnection = factory == WorkspaceFactory.Access;
            return isLegacyAccessConnection ? ParseConnectionInfo(path).ToString() : (factory == WorkspaceFactory.Custom ? GetCustomPath(path) : GetDatabasePath(path, workspaceType));
        }

        /// <summary>Adds the file extension for a feature class or text file when it is missing.</summary>
        private static string? UpdateExtension(CIMStandardDataConnection connection, string? path)
        {
            // Only feature class and text dataset types get a suffix; the suffix test ignores
            // case, so a path that already ends with it is not extended twice.
            switch (connection.DatasetType)
            {
                case esriDatasetType.esriDTFeatureClass:
                {
                    bool hasExtension = path.EndsWith(StringResourceDecoder.Decrypt("", 63385), StringComparison.OrdinalIgnoreCase);
                    if (!hasExtension)
                    {
                        path = string.Concat(path, StringResourceDecoder.Decrypt("", 63385));
                    }

                    break;
                }

                case esriDatasetType.esriDTText:
                {
                    if (!path.EndsWith(StringResourceDecoder.Decrypt("", 60584), StringComparison.OrdinalIgnoreCase))
                    {
                        path = string.Concat(path, StringResourceDecoder.Decrypt("", 60584));
                    }

                    break;
                }
            }

            return path;
        }

        /// <summary>
        /// Path.Combine discards earlier segments when a later one is rooted, so a rooted
        /// FeatureDataset or Dataset replaces the workspace part.
        /// </summary>
        private static string? GetFeatureDatasetPath(this CIMFeatureDatasetDataConnection connection, string? workspaceType)
            => Path.Combine(GetWorkspacePath(connection, workspaceType), connection.FeatureDataset, connection.Dataset);

        /// <summary>
        /// The raster band name becomes the last path segment, under its dataset.
        /// </summary>
        private static string? GetRasterBandPath(this CIMRasterBandDataConnection connection, string? workspaceType)
            => Path.Combine(GetWorkspacePath(connection, workspaceType), connection.Dataset, connection.RasterBandName);

        private static string? GetSqlQueryPath(this CIMSqlQueryDataConnection connection, string? workspaceType)
        {
            // The dataset text has one decoded substring replaced by another before it is joined
            // to the workspace path.
            string dataset = connection.Dataset.Replace(StringResourceDecoder.Decrypt("", 58800), StringResourceDecoder.Decrypt("", 63541));
            return Path.Combine(GetWorkspacePath(connection, workspaceType), dataset);
        }

        private static string? GetKmlPath(this CIMKMLDataConnection connection, string? workspaceType)
        {
            // The KML URI is resolved against the base folder like any other relative path.
            return GetFullPath(connection.KMLURI, workspaceType);
        }

        private static string? GetXYEventPath(this CIMXYEventDataConnection connection, string? workspaceType)
        {
            // Recursion goes through GetDataSourcePath, so the source data's own type picks the
            // builder.
            return connection.SourceData.GetDataSourcePath(workspaceType);
        }

        private static string? GetDatabasePath(string? path, string? workspaceType)
        {
            // An empty or null connection string gives an empty string, not null, so later
            // Path.Combine calls still get a value.
            if (!string.IsNullOrEmpty(path))
            {
                return GetFullPath(path.ExtractBetween(StringResourceDecoder.Decrypt("", 60750), StringResourceDecoder.Decrypt("", 61583), true, false), workspaceType);
            }

            return "";
        }

        private static string GetCustomPath(string? path)
        {
            // Same empty-string fallback as GetDatabasePath, using the custom start and end
            // markers.
            return string.IsNullOrEmpty(path) ? "" : path.ExtractBetween(StringResourceDecoder.Decrypt("", 58347), StringResourceDecoder.Decrypt("", 61230), true, false);
        }

        /// <summary>
        /// Converts a connection path, relative to a
        /// specified base folder, to one that includes the full
        /// file system path.
        /// </summary>
        /// <param name="path">
        /// The relative connection path to convert.
        /// </param>
        /// <param name="baseFolder">
        /// The folder the path is relative to.
        /// </param>
        /// <returns>
        /// The full path, or the path unchanged when it is rooted
        /// or no base folder is given.
        /// </returns>
        private static string GetFullPath(string path, string baseFolder)
        {
            // A rooted path, or a missing base folder, leaves the path as it is; otherwise a base
            // of C:\Projects and data\..\roads.gdb gives C:\Projects\roads.gdb, because
            // Path.GetFullPath also collapses the parent segment.
            if (!string.IsNullOrEmpty(baseFolder) && !Path.IsPathRooted(path))
            {
                path = Path.GetFullPath(Path.Combine(baseFolder, path));
            }

            return path;
        }

        /// <summary>
        /// Holds the four fields parsed by ParseConnectionInfo; AreSameWorkspace reads Server and
        /// Database, and the Access branches read ToString().
        /// </summary>
        public class ConnectionInfo
        {
            public string? Server { get; set; }
            public string? Database { get; set; }
            public string? Version { get; set; }
            public string? Instance { get; set; }

            public override string ToString() {
                string text = Server;
                string text2 = Instance;
                string text3 = Database;
                // Without both Server and Instance, only Database is returned, which may be null;
                // with both, the result is Server, Instance and Database joined by two decoded
                // separators.
                if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(text2))
                {
                    return text3;
                }

                return $"{text}{StringResourceDecoder.Decrypt("", 62976)}{text2}{StringResourceDecoder.Decrypt("", 61041)}{text3}";
            }
        }
    }
}
