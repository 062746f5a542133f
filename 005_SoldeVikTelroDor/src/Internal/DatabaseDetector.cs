/*
 * Opens a datastore from a file path for two kinds of source: a file geodatabase folder,
 * optionally followed by one more path segment, and a SQLite or GeoPackage file opened as a
 * database. Each opener first checks the path with CanOpen. It then builds a connection path from
 * an absolute Uri and returns a pair of the datastore and an optional feature dataset definition.
 * A failure to open yields a pair of two nulls instead of an exception. TryReopen opens on the
 * queued task thread, while OpenDataset opens on the caller's thread.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
    // compare Datastore and Database in
    // https://community.esri.com/t5/arcgis-pro-sdk-questions/arcgis-pro-sdk-database-vs-datastore/td-p/1296024/page/2
    // https://pro.arcgis.com/en/pro-app/latest/sdk/api-reference/#geodatabases

    internal sealed class FileGeodatabaseProvider : IDatastoreOpener
    {
        private const string GdbExtension = ".gdb";

        /// <summary>
        /// Accepts either the .gdb folder itself or a path one level inside it. For
        /// C:\data\a.gdb\Roads, the parent C:\data\a.gdb is checked instead. Both the suffix test
        /// and the folder's existence are required.
        /// </summary>
        public bool CanOpen(string path)
        {
            if (string.IsNullOrEmpty(path))
                return false;

            if (path.EndsWith(@".gdb", StringComparison.InvariantCultureIgnoreCase) && Directory.Exists(path))
                return true;

            // GetDirectoryName returns null for a root path, so that case falls to the empty check
            // and is rejected.
            path = Path.GetDirectoryName(path) ?? string.Empty;
            if (string.IsNullOrEmpty(path))
                return false;

            return path.EndsWith(@".gdb", StringComparison.InvariantCultureIgnoreCase) && Directory.Exists(path);
        }

        public async Task<Tuple<Datastore?, FeatureDatasetDefinition?>> TryReopen(string path)
        {
            if (!CanOpen(path))
                return Tuple.Create((Datastore?)null, (FeatureDatasetDefinition?)null);

            string? gdbPath = null;
            // A path that is not itself a directory passed CanOpen through its parent.
            // PathSplitter splits it into the path to open and the name later passed to
            // GetDefinition.
            if (!Directory.Exists(path))
            {
                (path, gdbPath) = PathSplitter.SplitDatasetPath(path);
            }

            try
            {
                // The Uri is built before the queued task starts, so a relative path throws here
                // and is still caught below as a null pair.
                var connectionPath = new FileGeodatabaseConnectionPath(new Uri(path, UriKind.Absolute));
                return await QueuedTask.Run(() =>
                {
                    var geodatabase = new Geodatabase(connectionPath);
                    // The definition is looked up only when a name was split off, so a bare .gdb
                    // folder gives a null definition.
                    var definition = geodatabase is not null && !string.IsNullOrEmpty(gdbPath) ?
                        geodatabase.GetDefinition<FeatureDatasetDefinition>(gdbPath) : null;
                    return Tuple.Create(geodatabase as Datastore, definition);
                });
            }
            catch
            {
                return Tuple.Create((Datastore?)null, (FeatureDatasetDefinition?)null);
            }
        }

        /// <summary>
        /// Same steps as TryReopen, but with no QueuedTask.Run of its own.
        /// FolderDatastore.TryReopen shows this call wrapped in QueuedTask.Run.
        /// </summary>
        public Tuple<Datastore?, FeatureDatasetDefinition?> OpenDataset(string path)
        {
            if (!CanOpen(path))
                return Tuple.Create((Datastore?)null, (FeatureDatasetDefinition?)null);

            string? gdbPath = null;
            if (!Directory.Exists(path))
            {
                (path, gdbPath) = PathSplitter.SplitDatasetPath(path);
            }

            try
            {
                var geodatabase = new Geodatabase(new FileGeodatabaseConnectionPath(new Uri(path, UriKind.Absolute)));
                var definition = geodatabase is not null && !string.IsNullOrEmpty(gdbPath) ?
                    geodatabase.GetDefinition<FeatureDatasetDefinition>(gdbPath) : null;
                return Tuple.Create(geodatabase as Datastore, definition);
            }
            catch
            {
                return Tuple.Create((Datastore?)null, (FeatureDatasetDefinition?)null);
            }
        }
    }

    // SQLite and GeoPackage files open as a database over the file, not as a folder of files
    internal sealed class FolderDatastore : IDatastoreOpener
    {
        private static readonly string[] Supported =
        [
            ".sqlite",
            ".gpkg",
            ".litegpkg",
        ];

        /// <summary>
        /// True only for an existing file whose name ends with one of the Supported extensions,
        /// compared case-insensitively. Folders and missing files are rejected.
        /// </summary>
        public bool CanOpen(string path)
        {
            if (File.Exists(path))
            {
                if (Supported.Any(i => path.EndsWith(i, StringComparison.InvariantCultureIgnoreCase)))
                    return true;
            }
            return false;
        }

        public async Task<Tuple<Datastore?, FeatureDatasetDefinition?>> TryReopen(string path)
        {
            // Delegates to OpenDataset on the queued task thread, so both entry points share the
            // same checks and null results.
            return await QueuedTask.Run(() => OpenDataset(path));
        }

        public Tuple<Datastore?, FeatureDatasetDefinition?> OpenDataset(string path)
        {
            if (!CanOpen(path))
                return Tuple.Create((Datastore?)null, (FeatureDatasetDefinition?)null);

            try
            {
                // The second item is always null, since the whole file is opened as one database
                // with no feature dataset in the path.
                return Tuple.Create((Datastore?)new Database(new SQLiteConnectionPath(new Uri(path, UriKind.Absolute))), (FeatureDatasetDefinition?)null);
            }
            catch
            {
                return Tuple.Create((Datastore?)null, (FeatureDatasetDefinition?)null);
            }
        }
    }
}
