/*
 * Maps an ArcGIS datastore, or a path to one, onto a FieldTypeProfile value naming its kind of
 * source, and offers yes/no checks for shapefile datastores, file geodatabases and remote
 * geodatabases. The path-based resolvers open a geodatabase through DatasetUtilities, classify it
 * with ResolveGeodatabaseSource and dispose it. When the path is an existing folder, they fall
 * back to FileSystem. Unmapped kinds give null, while a null datastore or blank path throws an
 * argument exception.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
    internal static class DatastoreResolver
    {
        /// <summary>
        /// Gets the source profile of a geodatabase
        /// </summary>
        public static FieldTypeProfile? ResolveGeodatabaseSource(this Geodatabase geodatabase)
        {
            if (geodatabase == null)
                throw new ArgumentNullException(nameof(geodatabase));

            // LocalDatabase maps straight to FileGDB, and a RemoteDatabase is told apart by the
            // DBMS of its connection properties. Any other type, or a remote connector that is not
            // DatabaseConnectionProperties, ends at the final null.
            var gdbt = geodatabase.GetGeodatabaseType();
            switch (gdbt)
            {
                case GeodatabaseType.LocalDatabase:
                    return FieldTypeProfile.FileGDB;
                case GeodatabaseType.RemoteDatabase:
                    if (geodatabase.GetConnector() is DatabaseConnectionProperties dbConn)
                    {
                        // Only these five DBMS values are mapped. Any other value breaks out of
                        // the outer switch and returns null.
                        switch (dbConn.DBMS)
                        {
                            case EnterpriseDatabaseType.Oracle:
                                return FieldTypeProfile.EnterpriseOracle;
                            case EnterpriseDatabaseType.PostgreSQL:
                                return FieldTypeProfile.EnterprisePostgreSql;
                            case EnterpriseDatabaseType.SQLServer:
                                return FieldTypeProfile.EnterpriseSqlServer;
                            case EnterpriseDatabaseType.SAPHANA:
                                return FieldTypeProfile.EnterpriseSap;
                            case EnterpriseDatabaseType.DB2:
                                return FieldTypeProfile.EnterpriseDb2;
                        }
                    }
                    break;
            }
            return null;
        }
        /// <summary>
        /// Gets the source profile to which the Datastore belongs
        /// </summary>
        public static FieldTypeProfile? ResolveDatastoreSource(this Datastore datastore)
        {
            if (datastore == null)
                throw new ArgumentNullException(nameof(datastore));

            // Cases are tested top to bottom, so a Geodatabase is classified by
            // ResolveGeodatabaseSource before the Database case is reached.
            switch (datastore)
            {
                case Geodatabase geodatabase:
                    return geodatabase.ResolveGeodatabaseSource();

                case FileSystemDatastore fsDst:
                    // Only a shapefile connector counts as FileSystem. Other file system datastore
                    // types fall through to null.
                    if (fsDst.GetConnector() is FileSystemConnectionPath fsConn
                        && fsConn.Type == FileSystemDatastoreType.Shapefile)
                    {
                        return FieldTypeProfile.FileSystem;
                    }
                    break;

                case Database database:
                    if (database.GetConnector() is DatabaseConnectionProperties dbConn)
                    {
                        // Of plain databases only Snowflake is mapped. A SQLite or GeoPackage
                        // Database from FolderDatastore therefore resolves to null.
                        switch (dbConn.DBMS)
                        {
                            case EnterpriseDatabaseType.Snowflake:
                                return FieldTypeProfile.Snowflake;
                        }
                    }
                    break;

                // Every plugin datastore is reported as GeoJson, whatever plugin supplies it.
                case ArcGIS.Core.Data.PluginDatastore.PluginDatastore:
                    return FieldTypeProfile.GeoJson;
            }

            return null;
        }

        /// <summary>
        /// Gets the source profile to which the path belongs
        /// </summary>
        public static FieldTypeProfile? ResolveFromPath(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
                throw new ArgumentException(nameof(path));

            // The boolean result is ignored. When root comes back null, the whole path is opened
            // instead.
            DatasetUtilities.TryGetDatasetNames(path, out var root, out _, out _);
            var db_path = root ?? path;

            try
            {
                // The using declaration disposes the geodatabase when the block is left, including
                // after the profile has been read for the return.
                using var geodatabase = DatasetUtilities.OpenGeodatabase(db_path);
                // Once a geodatabase opens, its profile is returned even when it is null. The
                // directory check below is reached only when opening throws or yields null.
                if (geodatabase is not null)
                    return geodatabase.ResolveGeodatabaseSource();
            }
            catch
            {
                // Open file fail
            }

            // A folder that did not open as a geodatabase is reported as FileSystem, and any other
            // path gives null.
            if (Directory.Exists(db_path))
            {
                return FieldTypeProfile.FileSystem;
            }

            return null;
        }

        /// <summary>
        /// Gets asynchronously the source profile to which the path belongs
        /// </summary>
        public static Task<FieldTypeProfile?> ResolveFromPathAsync(string path)
        {
            return QueuedTask.Run(() => ResolveFromPath(path));
        }

        /// <summary>
        /// Gets the source profile of the geodatabase at the path
        /// </summary>
        public static FieldTypeProfile? ResolveGeodatabasePath(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
                throw new ArgumentException(nameof(path));

            try
            {
                using var geodatabase = DatasetUtilities.OpenGeodatabase(path);
                if (geodatabase is not null)
                    return geodatabase.ResolveGeodatabaseSource();
            }
            catch
            {
                // Open file fail
            }

            if (Directory.Exists(path))
            {
                return FieldTypeProfile.FileSystem;
            }

            return null;
        }

        public static bool IsFileSystemDatastore(this Datastore datastore)
        {
            if (datastore == null)
                throw new ArgumentNullException(nameof(datastore));

            // Any input that is not a FileSystemDatastore becomes null here and fails the type
            // test below. Only a shapefile connector gives true.
            Datastore? resultDatastore = datastore is FileSystemDatastore fileSystemDatastore ? fileSystemDatastore : null;
            return resultDatastore is FileSystemDatastore datastore1 && datastore1.GetConnector() is FileSystemConnectionPath connectionPath
                    && connectionPath.Type == FileSystemDatastoreType.Shapefile;
        }
        public static bool IsFileGeodatabase(this Datastore datastore)
        {
            if (datastore == null)
                throw new ArgumentNullException(nameof(datastore));

            // A Database or plugin datastore gives false, and for a Geodatabase only its
            // geodatabase type decides.
            return datastore is Geodatabase geodatabase
                && geodatabase.GetGeodatabaseType() == GeodatabaseType.LocalDatabase;
        }
        public static bool IsRemoteGeodatabase(this Datastore datastore)
        {
            if (datastore == null)
                throw new ArgumentNullException(nameof(datastore));

            // Mirrors IsFileGeodatabase, testing for RemoteDatabase, so a local file geodatabase
            // gives false.
            return datastore is Geodatabase geodatabase
                && geodatabase.GetGeodatabaseType() == GeodatabaseType.RemoteDatabase;
        }
    }
}
