/*
 * Opens folder-based ArcGIS file-system datastores from a path, returning a datastore paired with
 * a feature dataset definition that is null on every shown path. Subclasses supply CanOpen, which
 * gates both entry points, and fix the datastore type; DirectoryDatastoreOpener accepts existing
 * directories as Raster.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
    internal abstract class FileSystemDatastoreOpener : IDatastoreOpener
    {
        public FileSystemDatastoreType DatastoreType => datastoreType;
        readonly FileSystemDatastoreType datastoreType;
        public abstract bool CanOpen(string path);
        protected FileSystemDatastoreOpener(FileSystemDatastoreType type)
        {
            datastoreType = type;
        }
        /// <summary>
        /// Any failure, such as a relative path rejected by the absolute Uri or an error thrown
        /// inside the queued task, becomes a (null, null) pair instead of an exception.
        /// </summary>
        async public Task<Tuple<Datastore, FeatureDatasetDefinition>> TryReopen(string path)
        {
            if (!CanOpen(path))
                return new Tuple<Datastore, FeatureDatasetDefinition>(null, null);
            try
            {
                // A path to an existing file is cut to its folder: C:\data\a.tif becomes C:\data.
                if (File.Exists(path))
                    path = Path.GetDirectoryName(path);
                var frag = new Uri(path, UriKind.Absolute);
                var cp = new FileSystemConnectionPath(frag, DatastoreType);
                var x = await QueuedTask.Run(() =>
                {
                    return new Tuple<Datastore, FeatureDatasetDefinition>(new FileSystemDatastore(cp), null);
                }, TaskCreationOptions.None);
                return x;
            }
            catch
            {
                return new Tuple<Datastore, FeatureDatasetDefinition>(null, null);
            } 
        }

        /// <summary>
        /// Same steps as TryReopen, but the FileSystemDatastore is built on the calling thread
        /// rather than through QueuedTask.Run.
        /// </summary>
        public Tuple<Datastore, FeatureDatasetDefinition> OpenDataset(string path)
        {
            if (!CanOpen(path))
                return new Tuple<Datastore, FeatureDatasetDefinition>(null, null);
            try
            {
                if (File.Exists(path))
                    path = Path.GetDirectoryName(path);
                var frag = new Uri(path, UriKind.Absolute);
                var cp = new FileSystemConnectionPath(frag, DatastoreType);
                return new Tuple<Datastore, FeatureDatasetDefinition>(new FileSystemDatastore(cp), null);
            }
            catch
            {
                return new Tuple<Datastore, FeatureDatasetDefinition>(null, null);
            }
        }
    }

    internal sealed class DirectoryDatastoreOpener : FileSystemDatastoreOpener
    {
        public DirectoryDatastoreOpener() : base(FileSystemDatastoreType.Raster)
        {
        }

        /// <summary>
        /// A file path fails here, so for this opener the base class's file-to-folder step never
        /// runs.
        /// </summary>
        public override bool CanOpen(string path)
        {
            if (string.IsNullOrEmpty(path))
                return false;
            if (!Directory.Exists(path))
                return false;
            return true;
        }
    }
}
