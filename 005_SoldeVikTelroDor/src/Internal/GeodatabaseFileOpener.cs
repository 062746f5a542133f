/*
 * Opens a mobile geodatabase from a path to an existing file ending in .geodatabase, matched
 * without regard to case. CanOpen gates both TryReopen, which builds the Geodatabase inside
 * QueuedTask.Run and awaits it, and OpenDataset, which builds it on the calling thread. Both
 * return a pair whose feature dataset definition is null, and a rejected or failing path yields
 * (null, null).
 */
using System;
using System.IO;
using System.Threading.Tasks;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class GeodatabaseFileOpener : IDatastoreOpener
    {
        const string GDB = ".geodatabase";

        public bool CanOpen(string path)
        {
            if (string.IsNullOrEmpty(path))
                return false;
            // File.Exists is false for a directory as well as a missing file, so a folder named
            // x.geodatabase is rejected.
            if (!File.Exists(path))
                return false;
            if (path.EndsWith(GDB, StringComparison.InvariantCultureIgnoreCase))
                return true;
            return false;
        }

        async public Task<Tuple<Datastore, FeatureDatasetDefinition>> TryReopen(string path)
        {
            if (!CanOpen(path))
                return new Tuple<Datastore, FeatureDatasetDefinition>(null, null);
            try
            {
                // The file path is used as is, not cut to its folder; a relative path makes the
                // Uri constructor throw, which the catch turns into (null, null).
                var frag = new Uri(path, UriKind.Absolute);
                var cp = new MobileGeodatabaseConnectionPath(frag);
                var x = await QueuedTask.Run(() =>
                {
                    return new Tuple<Datastore, FeatureDatasetDefinition>(new Geodatabase(cp),
                            null);
                }, TaskCreationOptions.None);
                return x;
            }
            catch
            {
                return new Tuple<Datastore, FeatureDatasetDefinition>(null, null);
            } 
        }

        public Tuple<Datastore, FeatureDatasetDefinition> OpenDataset(string path)
        {
            if (!CanOpen(path))
                return new Tuple<Datastore, FeatureDatasetDefinition>(null, null);
            try
            {
                var frag = new Uri(path, UriKind.Absolute);
                var cp = new MobileGeodatabaseConnectionPath(frag);
                return new Tuple<Datastore, FeatureDatasetDefinition>(new Geodatabase(cp),
                        null);
            }
            catch
            {
                return new Tuple<Datastore, FeatureDatasetDefinition>(null, null);
            }
        }
    }
}
