using System;
using System.IO;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Opens the datastore of a dataset path (workspace\\name or geodatabase\\feature dataset\\name): a geodatabase, else a folder of shapefiles; the feature dataset when the path passes through one.
/// </summary>
internal static class DatastoreOpener
{
    public static (bool success, Datastore datastore, FeatureDataset featureDataset, string datasetName) drno(string path, object options)
    {
        if (string.IsNullOrWhiteSpace(path))
            return (false, null, null, null);
        string workspace = Path.GetDirectoryName(path);
        string name = Path.GetFileName(path);
        if (string.IsNullOrEmpty(workspace))
            return (false, null, null, name);
        Geodatabase geodatabase = DatasetUtilities.OpenGeodatabase(workspace);
        if (geodatabase != null)
            return (true, geodatabase, null, name);
        string parent = Path.GetDirectoryName(workspace);
        geodatabase = string.IsNullOrEmpty(parent) ? null : DatasetUtilities.OpenGeodatabase(parent);
        if (geodatabase != null)
        {
            try
            {
                return (true, geodatabase, geodatabase.OpenDataset<FeatureDataset>(Path.GetFileName(workspace)), name);
            }
            catch (Exception)
            {
                geodatabase.Dispose();
                return (false, null, null, name);
            }
        }
        if (!Directory.Exists(workspace))
            return (false, null, null, name);
        return (true, new FileSystemDatastore(new FileSystemConnectionPath(new Uri(workspace, UriKind.Absolute), FileSystemDatastoreType.Shapefile)), null, name);
    }
}
