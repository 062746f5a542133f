/*
 * Static helpers that find, open and name ArcGIS Pro datastores and datasets from path strings,
 * map layers and dataset objects. Path checks decide whether a string names a file geodatabase
 * (.gdb), a database connection file (.sde) or a shapefile folder. TryGetDatasetSource splits a
 * path into a parent and a name and opens that parent, and OpenDatasetAsync builds on it to open
 * the dataset itself. The reverse helpers rebuild a path from a dataset or layer, using the
 * datastore path or the workspace connection string. Work that must run on the ArcGIS queued task
 * is wrapped by RunOnQueuedTask, and most failures are returned as false or null rather than
 * thrown.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.DDL;
using ArcGIS.Core.Data.Raster;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Editing;
using ArcGIS.Desktop.Editing.Attributes;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.GeoProcessing;
using ArcGIS.Desktop.Mapping;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Internal utility class used as a convenience.
/// </summary>
static class DatasetUtilities {
    /// <summary>
    /// Extension joined to a table's name to form its file path in a non-geodatabase datastore, in
    /// GetDatasetFilePath and GetDatasetLocation.
    /// </summary>
    public static readonly string DbfExtension;

    /// <summary>
    /// Extension joined to a feature class's name in the same two methods; it is checked before the
    /// table case because a feature class is also a table.
    /// </summary>
    public static readonly string ShpExtension;

    /// <summary>
    /// FindDatastoreDataset uses the first opener in this order whose CanOpen accepts the path, so
    /// the order sets which opener wins when several could handle a path.
    /// </summary>
    private static readonly IDatastoreOpener[] DatastoreOpeners = [new FileGeodatabaseProvider(), new GeodatabaseFileOpener(), new GdbDatastoreOpener(), new FileSystemDatastoreProbe()];

    /// <summary>
    /// Check given path to see if it's value Esri geodatabase path.
    /// </summary>
    public static bool IsValidGeodatabasePath(string itemPath) {
        if (string.IsNullOrEmpty(itemPath))
            return false;

        try {
            // A path with a colon, such as "C:\data\a.gdb", gets a trailing separator before it
            // becomes a URI. A relative path cannot form an absolute URI and throws, which the
            // outer catch turns into false.
            var geodatabaseUri = new Uri(itemPath.Contains(':') ? $"{itemPath}{System.IO.Path.DirectorySeparatorChar}" : itemPath, UriKind.Absolute);
            // Only the suffix picks the connection kind; the path counts as valid only if a file
            // geodatabase actually opens there.
            if (itemPath.EndsWith(".gdb", StringComparison.OrdinalIgnoreCase)) {
                try {
                    _ = new Geodatabase(new FileGeodatabaseConnectionPath(geodatabaseUri));
                    return true;
                } catch {
                    return false;
                }
            }

            // A connection file that fails to open falls through to the final false instead of
            // returning early.
            if (itemPath.EndsWith(".sde", StringComparison.OrdinalIgnoreCase)) {
                try {
                    _ = new Geodatabase(new DatabaseConnectionFile(geodatabaseUri));
                    return true;
                } catch { }
            }
        } catch { }

        return false;
    }

    public static Task<bool> IsDatastorePathAsync(string connectionPath) {
        // Opening a geodatabase runs on the queued task; if that task cannot be started, the
        // result is false (the default of bool).
        return RunOnQueuedTask(() => IsValidGeodatabasePath(connectionPath));
    }

    /// <summary>
    /// Whether a new feature class needs its spatial index added: a shapefile in a folder gets none of its own.
    /// </summary>
    public static bool RequiresSpatialIndex(FeatureClass featureClass) => featureClass.GetDatastore() is FileSystemDatastore;

    /// <summary>
    /// A field name that none of the fields holds (at most 10 characters in a shapefile or dBASE table at the path).
    /// </summary>
    public static string GetUniqueFieldName(string name, FieldType fieldType, System.Collections.Generic.IReadOnlyList<Field> fields, string path) {
        // A null path becomes empty, so it has no extension and no length limit applies.
        string extension = System.IO.Path.GetExtension(path ?? string.Empty);
        bool dbase = extension.Equals(".shp", StringComparison.OrdinalIgnoreCase) || extension.Equals(".dbf", StringComparison.OrdinalIgnoreCase);
        // Existing names are compared ignoring case. Names are capped at 10 characters for .shp or
        // .dbf paths and are otherwise unbounded.
        return FieldNameValidator.MakeUniqueName(name, fields.Select(f => f.Name), dbase ? 10 : int.MaxValue, StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Refreshes the catalog item of the folder or datastore holding the given path, so that the catalog shows a dataset written there.
    /// </summary>
    public static Task RefreshItemAsync(string path) {
        return RunOnQueuedTask(() => {
            // GetDirectoryName gives null or empty for a root or bare name, and in that case the
            // path itself is refreshed.
            var container = System.IO.Path.GetDirectoryName(path);
            // Create may return null, and then nothing is refreshed.
            ItemFactory.Instance.Create(string.IsNullOrEmpty(container) ? path : container)?.Refresh();
            // The value exists only to fit the generic Func<T> of RunOnQueuedTask.
            return true;
        });
    }

    /// <summary>
    /// Check to see if the given dataset exists in the given container.
    /// </summary>
    /// <param name="workspace">Path or geodatabase containing the given dataset</param>
    /// <param name="dataset">Name of the dataset being checked</param>
    public static bool DatasetExists(string workspace, string dataset) {
        ArgumentNullException.ThrowIfNull(workspace, nameof(workspace));
        if (workspace.Length == 0)
            throw new ArgumentException("The geodatabase cannot be empty", nameof(workspace));

        ArgumentNullException.ThrowIfNull(dataset, nameof(dataset));
        if (dataset.Length == 0)
            throw new ArgumentException("The dataset name cannot be empty", nameof(dataset));

        // Only the datastore is used, opened with the default openers; a path that no opener
        // accepts means the dataset is reported missing.
        var (parent, _) = FindDatastoreDataset(workspace, null);
        if (parent == null)
            return false;

        // The outer catch also covers Dispose, so any failure while checking gives false.
        try {
            try {
                switch (parent) {
                    case Geodatabase gdb: {
                        // A qualified name, such as one with database and owner parts, is reduced
                        // to its bare table name before the lookup.
                        var syntax = gdb.GetSQLSyntax();
                        if (syntax != null) {
                            (_, _, var name) = syntax.ParseTableName(dataset);
                            dataset = name;
                        }

                        return gdb.DatasetExists( dataset );
                    }
                    default:
                        // Outside a geodatabase the name is used as a file search pattern in the
                        // workspace folder. Wildcards therefore work, and a name without one must
                        // match a whole file name, extension included.
                        return HasMatchingFiles(workspace, dataset);
                }
            } finally {
                // The datastore was opened here, so it is disposed here whatever the result.
                parent?.Dispose();
            }
        } catch { }

        return false;
    }

    public static bool HasMatchingFiles(string workspace, string dataset) {
        // Throws if the folder does not exist; DatasetExists catches this and returns false.
        return System.IO.Directory.EnumerateFiles(workspace, dataset).Any();
    }

    public static string GetWorkspacePath(this Dataset dataset) {
        var database = dataset.GetDatastore();
        var path = database.GetDatastorePath();
        // The datastore path is preferred; the connection string is parsed only when that path is
        // blank.
        if (!string.IsNullOrWhiteSpace(path)) {
            path = path.TrimEnd('\\');
            if (path.Contains(':')) {
                // The verbatim literal adds two backslash characters, so "C:\data\" is trimmed to
                // "C:\data" and becomes "C:\data\\".
                path = string.Concat(path, @"\\");
            }

            return path;
        }

        var result = database.GetConnectionString();
        if (string.IsNullOrEmpty(result))
            return null;
        // Web connection strings give no local workspace.
        if (result.StartsWith("http:", StringComparison.OrdinalIgnoreCase))
            return null;
        // The value after the first '=' and before the next ';' is kept, so
        // "DATABASE=C:\d\g.gdb;VERSION=x" yields "C:\d\g.gdb". A separator at position 0 is not
        // cut.
        var index = result.IndexOf('=');
        if (index > 0) {
            result = result.Substring(index + 1);
        }

        index = result.IndexOf(';');
        if (index > 0) {
            result = result.Substring(0, index);
        }

        result = result.TrimEnd('\\');
        if (result.Contains(':')) {
            result = string.Concat(result, @"\\");
        }

        return result;
    }

    public static string GetDatasourcePath(this ArcGIS.Desktop.Mapping.MapMember layer) {
        // The map member connection's own path wins; the type-specific cases below run only when
        // it is empty.
        var layerPath = layer.GetMapMemberConnection()?.GetDataSourcePath();
        if (!string.IsNullOrEmpty(layerPath))
            return layerPath;

        string result;
        CIMStandardDataConnection standardCon;
        CIMFeatureDatasetDataConnection fdsCon;

        switch (layer) {
            case KMLLayer kml:
                var kmlPath = ((CIMKMLDataConnection) kml.GetDataConnection()).KMLURI;
                return kmlPath;

            case MosaicLayer ml: {
                // A mosaic is located through one of its footprint, boundary or seamline feature
                // classes, tried in that order.
                var layerMosaic = ml.GetFootprintLayer() ?? ml.GetBoundaryLayer() ?? ml.GetSeamlineLayer();
                var layerFc = layerMosaic?.GetFeatureClass();
                result = layerFc?.GetDatasetFilePath();
                if (result is not null) {
                    standardCon = (CIMStandardDataConnection) ml.GetDataConnection();
                    // The folder of that feature class is joined with the mosaic's dataset name,
                    // so a footprint at "C:\d\g.gdb\Footprint" with dataset "M1" gives
                    // "C:\d\g.gdb\M1".
                    result = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(result), standardCon.Dataset);
                }
                return result;
            }

            case BasicRasterLayer rl when rl.GetDataConnection() is CIMRasterBandDataConnection rasterCon: {
                using var raster = rl.GetRaster();
                using var rasterDataset = raster.GetRasterDataset();
                if (rasterDataset is RasterDataset) {
                    // A band path is the raster dataset's path followed by the band name. A raster
                    // that is not a RasterDataset breaks out to the generic lookup below.
                    return System.IO.Path.Combine(rasterDataset.GetDatasetFilePath(), rasterCon.RasterBandName);
                }
                break;
            }

            case TopologyLayer tl:
                return Convert.ToString(tl.GetDataConnection(), provider: null);
        }

        string dataset;
        {
            var data = layer.GetDataset();
            // GetDataset returns null for a disconnected layer, which leaves this empty and moves
            // on to the connection string.
            dataset = data is not null ? data.GetDatasetFilePath() : null;
        }

        if (!string.IsNullOrWhiteSpace(dataset))
            return dataset;

        // Reset so that the early return below yields null rather than a blank string.
        dataset = null;
        var connection = (layer as Layer)?.GetDataConnection();
        standardCon = connection as CIMStandardDataConnection;
        fdsCon = connection as CIMFeatureDatasetDataConnection;

        result = standardCon?.WorkspaceConnectionString ?? fdsCon?.WorkspaceConnectionString;
        // A blank connection string, or one holding that server token in any case, gives null.
        if (string.IsNullOrWhiteSpace(result) || result.ToUpperInvariant().Contains("SERVER=ACTUAL_USERS_CREDENTIALS")) {
            return dataset;
        }

        // The same '=' and ';' trimming as GetWorkspacePath turns the connection string into a
        // workspace path.
        var equalIndex = result.IndexOf('=');
        if (equalIndex > 0)
            result = result.Substring(equalIndex + 1);

        var semicolonIndex = result.IndexOf(';');
        if (semicolonIndex > 0)
            result = result.Substring(0, semicolonIndex);

        if (standardCon != null) {
            return System.IO.Path.Combine(result, standardCon.Dataset);
        }

        // result is non-blank here and standardCon is null, so fdsCon must be set. Its feature
        // dataset, when named, sits between the workspace and the dataset.
        return System.IO.Path.Combine(result, !string.IsNullOrWhiteSpace(fdsCon.FeatureDataset) ? System.IO.Path.Combine(fdsCon.FeatureDataset, fdsCon.Dataset) : fdsCon.Dataset);
    }

    public static string GetDatastorePath(this Datastore database) {
        ArgumentNullException.ThrowIfNull(database, nameof(database));

        var uri = database.GetPath();
        if (uri != null) {
            // Service geodatabases keep the original URL text; every other URI is turned into a
            // local file path.
            if (database is Geodatabase gdb && gdb.GetGeodatabaseType() == GeodatabaseType.Service)
                return uri.OriginalString;
            return uri.LocalPath;
        }

        var result = database.GetConnectionString();
        if (string.IsNullOrEmpty(result))
            return null;

        var index = result.IndexOf("=");
        if (index > -1) {
            // The value is taken from nine characters past the '=' onward, not from just after it.
            index += 9;
            result = result.Substring(index, result.Length - index);
        }

        // The value is cut at the first ';'.
        index = result.IndexOf(';');
        if (index > -1) {
            result = result.Substring(0, index);
        }

        if (string.IsNullOrEmpty(result))
            return null;

        if (result.Contains(':')) {
            // A value with a colon gets the literal two-backslash suffix, as in GetWorkspacePath.
            return string.Concat(result, @"\\");
        }

        return result;
    }

    /// <summary>
    /// Returns the full path to the given dataset.
    /// </summary>
    public static string GetDatasetFilePath(this Dataset dataset) {
        if (dataset == null) {
            throw new ArgumentNullException("dataset");
        }

        var workspacePath = dataset.GetWorkspacePath();
        // A table is first reduced to its base table through the GetDataset extension below, so a
        // joined table gives the path of its base table.
        var source = dataset is Table table ? table.GetDataset() : dataset;
        var rasterBand = dataset as RasterBand;
        var targetName = source.GetName();
        if (rasterBand != null) {
            // A raster band is named under its raster dataset, as "dataset\band".
            targetName = System.IO.Path.Combine(rasterBand.GetRasterDataset().GetName(), targetName);
        }

        if (source.GetDatastore() is Geodatabase) {
            // In a geodatabase only a feature class inside a feature dataset gets an extra folder
            // level; everything else falls to the plain join at the end.
            var fds = source is FeatureClass fc ? fc.GetFeatureDataset() : null;
            if (fds is not null) {
                return System.IO.Path.Combine(workspacePath, fds.GetName(), targetName);
            }
        } else {
            var extension = string.Empty;
            switch (dataset) {
                case FeatureClass:
                    extension = ShpExtension;
                    break;
                case Table:
                    extension = DbfExtension;
                    break;
                case RasterDataset rasterDataset:
                    var format = rasterDataset.GetDefinition().GetFormat();
                    // Raster formats are joined with a backslash here, while GetDatasetLocation
                    // uses a dot.
                    extension = string.Concat(@"\", format);
                    break;
            }

            if (!string.IsNullOrEmpty(extension)) {
                var pathName = targetName;
                // The extension is added only when the name does not already end with it, compared
                // ignoring case.
                if (!pathName.EndsWith(extension, StringComparison.InvariantCultureIgnoreCase)) {
                    pathName = string.Concat(pathName, extension);
                }

                var result = System.IO.Path.Combine(workspacePath, pathName);
                try {
                    // The extended name is kept only if the catalog can create an item for it;
                    // otherwise, and on any exception, the bare name is used below.
                    if (ItemFactory.Instance.Create(result, ItemFactory.ItemType.PathItem) is not null) {
                        return result;
                    }
                } catch (Exception) {
                }
            }
        }

        return System.IO.Path.Combine(workspacePath, targetName);
    }

    public static string GetDatasetLocation(this Dataset dataset) {
        if (dataset == null) {
            throw new ArgumentNullException("dataset");
        }

        // Works on the base table of a joined table.
        dataset = dataset.GetDataset();
        var parent = dataset.GetDatastore();
        var workspacePath = parent.GetDatastorePath();
        // A datastore with no resolvable path gives null rather than a relative name.
        if (string.IsNullOrWhiteSpace(workspacePath)) {
            return null;
        }

        var result = dataset.GetName();
        switch (parent) {
            case Geodatabase geodatabase:
                if (geodatabase.GetGeodatabaseType() == GeodatabaseType.Service) {
                    // Service geodatabases use URL form, workspace and name joined with "/".
                    return string.Concat(workspacePath, "/", result);
                }
                break;
            case Database:
                // Database dataset names get their "/" replaced by "." before the path join.
                result = result.Replace("/", ".");
                break;
            case FileSystemDatastore: {
                var extension = string.Empty;
                switch (dataset) {
                    case FeatureClass:
                        extension = ShpExtension;
                        break;
                    case Table:
                        extension = DbfExtension;
                        break;
                    case RasterDataset rasterDataset:
                        var format = rasterDataset.GetDefinition().GetFormat();
                        extension = string.Concat(".", format);
                        break;
                }

                if (!string.IsNullOrEmpty(extension)) {
                    var workspace = result;
                    // As in GetDatasetFilePath, the extension is added once and the result is used
                    // only if the catalog accepts it.
                    if (!workspace.EndsWith(extension, StringComparison.InvariantCultureIgnoreCase)) {
                        workspace = string.Concat(workspace, extension);
                    }

                    var filePath = System.IO.Path.Combine(workspacePath, workspace);
                    try {
                        if (ItemFactory.Instance.Create(filePath, ItemFactory.ItemType.PathItem) is not null) {
                            return filePath;
                        }
                    } catch (Exception) {
                    }
                }
                break;
            }
        }

        // A feature class in a feature dataset gets that dataset's name as a middle folder; any
        // other dataset is joined straight under the workspace.
        var path = (dataset as FeatureClass)?.GetFeatureDataset();
        var datasetTypeName = path == null ? null : path.GetName();
        return string.IsNullOrEmpty(datasetTypeName) ? System.IO.Path.Combine(workspacePath, result) : System.IO.Path.Combine(workspacePath, datasetTypeName, result);
    }

    public static Dataset GetDataset(this MapMember layer) {
        // Disconnected layers give null without touching their data source.
        if (layer.ConnectionStatus != ConnectionStatus.Connected) {
            return null;
        }

        try {
            switch (layer) {
                // Any layer that exposes a display table, feature layers included, returns its
                // table before the raster, TIN, LAS and topology cases are checked.
                case IDisplayTable displayTable:
                    return displayTable.GetTable();
                case BasicRasterLayer rlyr: {
                    // The raster object is disposed, and only the raster dataset taken from it is
                    // returned.
                    using var raster = rlyr.GetRaster();
                    return raster.GetRasterDataset();
                }
                case TinLayer tinlyr:
                    return tinlyr.GetTinDataset();
                case LasDatasetLayer lasLyr:
                    return lasLyr.GetLasDataset();
                case TopologyLayer topoLyr:
                    return topoLyr.GetTopology();
            }
        } catch { }
        return null;
    }

    /// <summary>
    /// A table resolves to its base table, so a join gives the underlying table; any other dataset
    /// is returned unchanged.
    /// </summary>
    public static Dataset GetDataset(this Dataset dataset) => dataset is Table table ? table.GetBaseTable() : dataset;

    public static bool IsExistingDatastorePath(string path) {
        if (string.IsNullOrEmpty(path)) {
            throw new ArgumentException("Dataset path cannot be null or empty", "path");
        }

        // First the whole path is tested as a geodatabase, then its parent part from
        // SplitDatasetPath, so a dataset path inside a geodatabase also counts.
        if (IsValidGeodatabasePath(path)) {
            return true;
        }

        path = path.SplitDatasetPath().Item1;
        if (string.IsNullOrEmpty(path)) {
            return false;
        }

        return IsValidGeodatabasePath(path);
    }

    public static bool IsFileSystemDataset(this Dataset dataset) {
        if (dataset == null) {
            throw new ArgumentNullException("dataset");
        }

        return dataset.GetDatastore() is FileSystemDatastore;
    }

    public static bool CanOpenFileSystemDatastore(string path) {
        if (string.IsNullOrEmpty(path)) {
            throw new ArgumentException("Dataset path cannot be null or empty", "path");
        }

        // Paths in or at a geodatabase are excluded first, since a .gdb is itself a folder and
        // would otherwise pass the folder test.
        if (IsExistingDatastorePath(path)) {
            return false;
        }

        try {
            if (!System.IO.Directory.Exists(path)) {
                return false;
            }

            // The shapefile datastore is opened only to prove it can be, then disposed at once.
            using var datastore = new FileSystemDatastore(new FileSystemConnectionPath(new Uri(path, UriKind.Absolute), FileSystemDatastoreType.Shapefile));
            return true;
        } catch {
            return false;
        }
    }

    public static Geodatabase OpenGeodatabase(string path) {
        if (string.IsNullOrWhiteSpace(path)) {
            return null;
        }

        try {
            var uri = new Uri(path, UriKind.Absolute);
            // An existing file opens only when its extension is exactly ".sde" (case-sensitive);
            // any other file gives null.
            if (System.IO.File.Exists(path)) {
                if (string.Equals(System.IO.Path.GetExtension(path), ".sde"))
                    return new Geodatabase(new DatabaseConnectionFile(uri));

                return null;
            }
            // A path that is not a file must end in .gdb, in any case, to open as a file
            // geodatabase. The caller owns and disposes the returned object.
            if (!path.EndsWith(".gdb", StringComparison.InvariantCultureIgnoreCase))
                return null;

            return new Geodatabase(new FileGeodatabaseConnectionPath(uri));
        } catch {
            return null;
        }
    }

    public static Tuple<Datastore, FeatureDatasetDefinition> FindDatastoreDataset(string path, IDatastoreOpener[] openers = null) {
        if (string.IsNullOrWhiteSpace(path)) {
            return Tuple.Create<Datastore, FeatureDatasetDefinition>(null, null);
        }

        if (openers == null) {
            openers = DatastoreOpeners;
        }

        try {
            // Exceptions from CanOpen or OpenDataset are caught below, and they give the same pair
            // of nulls as a path no opener accepts.
            var opener = openers.FirstOrDefault(item => item.CanOpen(path));
            if (opener is null) {
                return Tuple.Create<Datastore, FeatureDatasetDefinition>(null, null);
            }

            return opener.OpenDataset(path);
        } catch {
            return Tuple.Create<Datastore, FeatureDatasetDefinition>(null, null);
        }
    }

    public static Tuple<bool, Datastore, FeatureDatasetDefinition, string> ResolveDatasetSource(string path, IDatastoreOpener[] openers = null) {
        if (string.IsNullOrEmpty(path))
            return Tuple.Create<bool, Datastore, FeatureDatasetDefinition, string>(false, null, null, null);

        // The path is split into a parent and a dataset name, and both must be non-empty.
        var (databaseName, datasetName) = path.SplitDatasetPath();

        if (string.IsNullOrEmpty(databaseName) || string.IsNullOrEmpty(datasetName))
            return Tuple.Create<bool, Datastore, FeatureDatasetDefinition, string>(false, null, null, null);

        var (database, dataset) = FindDatastoreDataset(databaseName, openers);
        if (database is null)
            return Tuple.Create<bool, Datastore, FeatureDatasetDefinition, string>(false, null, null, null);

        // The flag is true only when the parent datastore opened. The feature dataset part may
        // still be null.
        return Tuple.Create(true, database, dataset, datasetName);
    }

    public static bool TryGetDatasetSource(string path, out Datastore workspace, out FeatureDatasetDefinition dataset, out string name) {
        workspace = null;
        dataset = null;
        name = null;

        if (string.IsNullOrEmpty(path))
            return false;

        var parts = path.SplitDatasetPath();
        var databaseName = parts.Item1;
        name = parts.Item2;
        if (string.IsNullOrEmpty(databaseName) || string.IsNullOrEmpty(name))
            return false;

        // The three ways to read the parent are tried in order: shapefile folder, geodatabase,
        // then feature dataset inside a geodatabase.
        if (CanOpenFileSystemDatastore(databaseName)) {
            try {
                workspace = new FileSystemDatastore(new FileSystemConnectionPath(new Uri(databaseName, UriKind.Absolute), FileSystemDatastoreType.Shapefile));
                return true;
            } catch { }
        }

        if (IsValidGeodatabasePath(databaseName)) {
            var geodatabase = OpenGeodatabase(databaseName);
            workspace = geodatabase;
            // If the geodatabase fails to open, workspace is null again and the feature dataset
            // attempt follows.
            if (geodatabase is not null)
                return true;
        }

        // The parent is split once more into a workspace and a feature dataset name.
        var (workspaceName, datasetName) = databaseName.SplitDatasetPath();
        if (string.IsNullOrEmpty(workspaceName) || string.IsNullOrEmpty(datasetName))
            return false;

        try {
            var geodatabase = OpenGeodatabase(workspaceName);
            if (geodatabase is not null) {
                workspace = geodatabase;
                var datasetDefinitions = geodatabase.GetDefinitions<FeatureDatasetDefinition>();
                // The feature dataset is matched by name, ignoring case, among the geodatabase's
                // feature dataset definitions.
                dataset = Enumerable.FirstOrDefault(datasetDefinitions, item => string.Equals(item.GetName(), datasetName, StringComparison.OrdinalIgnoreCase));
                if (dataset is not null)
                    return true;
            }
        } catch {
        }

        // On failure both outputs are cleared, so callers never get a workspace paired with a
        // false result.
        workspace = null;
        dataset = null;
        return false;
    }

    public static bool TryGetDatasetNames(string path, out string workspaceName, out string featureDatasetName, out string datasetName) {
        workspaceName = null;
        featureDatasetName = null;
        datasetName = null;

        if (string.IsNullOrEmpty(path))
            return false;

        if (!TryGetDatasetSource(path, out var workspace, out var definition, out datasetName))
            return false;

        // The workspace path comes from GetDatastorePath; a feature dataset name is given only
        // when the path passed through one.
        workspaceName = workspace is not null ? workspace.GetDatastorePath() : null;
        featureDatasetName = definition is not null ? definition.GetName() : null;
        return true;
    }

    /// <summary>
    /// Runs the given function on the queued task; if the task cannot be started, a completed task with the default value is returned.
    /// </summary>
    public static Task<T> RunOnQueuedTask<T>(Func<T> func) {
        try {
            // The catch only covers a failure to start the task; an exception inside func faults
            // the returned task instead.
            return QueuedTask.Run(func);
        } catch {
            return Task.FromResult(default(T));
        }
    }

    /// <summary>
    /// Opens the dataset at the given path (workspace, optional feature dataset, name) on the queued task, or null.
    /// </summary>
    public static Task<T> OpenDatasetAsync<T>(string path) where T : Dataset {
        return RunOnQueuedTask(() => {
            if (!TryGetDatasetSource(path, out var workspace, out var featureDataset, out var name))
                return null;
            if (workspace is Geodatabase geodatabase) {
                // Without a feature dataset the name is opened straight from the geodatabase; with
                // one, the feature dataset is opened, searched and disposed.
                if (featureDataset is null)
                    return geodatabase.TryOpenDataset(name, out T dataset) ? dataset : null;
                using var parent = geodatabase.OpenDataset<FeatureDataset>(featureDataset.GetName());
                return parent.TryOpenChildDataset(name, out T child) ? child : null;
            }
            // Other datastores, such as a shapefile folder, open the name directly, and an
            // exception there faults the task.
            return workspace?.OpenDataset<T>(name);
        });
    }

    /// <summary>
    /// DebuggerHidden keeps the debugger from stepping into this method when OpenDataset throws.
    /// </summary>
    [System.Diagnostics.DebuggerHidden]
    public static bool TryOpenDataset<T>(this Datastore geodatabase, string path, out T result) where T : Dataset {
        try {
            Dataset dataset = geodatabase.OpenDataset<T>(path);
            // A dataset that is not a T leaves result at default, yet the return value still
            // reports true whenever anything opened.
            result = (!(dataset is T)) ? default(T) : (T) dataset;
            return dataset is not null;
        } catch (Exception) {
            result = default(T);
            return false;
        }
    }

    [System.Diagnostics.DebuggerHidden]
    public static bool TryOpenChildDataset<T>(this FeatureDataset featureDataset, string path, out T result) where T : Dataset {
        try {
            Dataset dataset = featureDataset.OpenDataset<T>(path);
            result = (!(dataset is T)) ? default(T) : (T) dataset;
            return dataset is not null;
        } catch (Exception) {
            result = default(T);
            return false;
        }
    }

    internal static string[] GetDefinitionNames(Geodatabase geodatabase) {
        try {
            var definitions1 = geodatabase.GetDefinitions<TableDefinition>();
            var definitions2 = geodatabase.GetDefinitions<FeatureClassDefinition>();
            var definitions3 = geodatabase.GetDefinitions<FeatureDatasetDefinition>();
            var definitions4 = geodatabase.GetDefinitions<RasterDatasetDefinition>();
            // Names are listed as tables, feature classes, feature datasets, then raster datasets;
            // any failure while listing gives an empty array.
            return definitions1.Concat<Definition>(definitions2).Concat(definitions3).Concat(definitions4).Select(definition => definition.GetName()).ToArray();
        } catch {
            return [];
        }
    }

}
