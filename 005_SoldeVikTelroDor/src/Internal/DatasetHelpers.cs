/*
 * Static helpers that sort data sources into kinds and find the dataset behind a map layer, using
 * the ArcGIS Pro SDK. Layer trees are walked depth-first. Connection descriptions and paths are
 * reduced either to a path string or to a Severity kind. TryGetDataset first resolves a path
 * through DatasetUtilities.TryGetDatasetSource, then opens a feature class, raster, mosaic or
 * table according to the layer's type. GetDatastoreKindFromPath passes an opened Datastore to
 * GetDatastoreKind, while ClassifyPath decides from extensions alone without opening anything.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.PluginDatastore;
using ArcGIS.Core.Data.Raster;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class DatasetHelpers
    {
        /// <summary>
        /// Holds both the primary and the alternate directory separator, so that trimming or
        /// splitting handles paths written with either one.
        /// </summary>
        public static readonly char[] PathSeparators = new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };

        /// <summary>
        /// Two copies of the platform's directory separator in a row, for example two backslashes
        /// on Windows.
        /// </summary>
        public static readonly string PathSeparator = new string(Path.DirectorySeparatorChar, 2);

        public const string DbfExtension = ".dbf";

        public const string GdbExtension = ".gdb";

        public const string SdeExtension = ".sde";

        public const string ShpExtension = ".shp";

        public const string GpkgExtension = ".gpkg";

        /// <summary>
        /// Yields each layer before its descendants, recursing into Children whenever HasChildren
        /// is set. A tree A(B(C), D) comes out as A, B, C, D.
        /// </summary>
        public static IEnumerable<SearchableLayer> Enumerate(this IEnumerable<SearchableLayer> a)
        {
            foreach (SearchableLayer t in a)
            {
                yield return t;
                if (t.HasChildren)
                {
                    foreach (SearchableLayer child in t.Children.Enumerate())
                    {
                        yield return child;
                    }
                }
            }
            yield break;
        }

        /// <summary>
        /// Returns every descendant of the given layer in pre-order but leaves out the layer
        /// itself. For A(B(C), D) the result is B, C, D.
        /// </summary>
        public static IEnumerable<SearchableLayer> FlattenChildren(SearchableLayer a)
        {
            return a.Children.SelectMany((SearchableLayer c) => new SearchableLayer[] { c }.Concat(FlattenChildren(c)));
        }

        /// <summary>
        /// Reduces a layer's data connection to a path-like string. KML connections are handled
        /// first because they carry a URI rather than workspace information.
        /// </summary>
        public static string GetDataConnectionPath(this CIMDataConnection a)
        {
            CIMKMLDataConnection cimkmldataConnection = a as CIMKMLDataConnection;
            if (cimkmldataConnection != null)
            {
                return PathSplitter.Split(cimkmldataConnection.KMLURI).Item1;
            }
            ValueTuple<WorkspaceFactory, string> workspace = DataConnectionExtensions.GetWorkspaceInfo(a);
            WorkspaceFactory item = workspace.Item1;
            DataConnectionExtensions.ConnectionInfo connection = DataConnectionExtensions.ParseConnectionInfo(workspace.Item2);
            // A non-default workspace factory returns the whole parsed connection plus a decoded
            // suffix, and the database field is never consulted.
            if (item != default(WorkspaceFactory))
            {
                return string.Concat(connection.ToString(), StringResourceDecoder.Decrypt("", 60632));
            }
            // Without a factory, only the database part counts. A missing database gives an empty
            // string, and trailing separators of either kind are trimmed so that "C:\data\" and
            // "C:\data" compare equal.
            string database = connection.Database;
            if (database == null)
            {
                return string.Empty;
            }
            return database.TrimEnd(new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar });
        }

        public static Severity GetDatastoreKind(this Datastore a)
        {
            // Geodatabase is tested before the other datastore types. Its kind depends on the
            // connector: a connection file or connection properties mean Enterprise, and any other
            // connector means LocalDatabase.
            Geodatabase geodatabase = a as Geodatabase;
            if (geodatabase != null)
            {
                Connector connector = a.GetConnector();
                if (connector is DatabaseConnectionFile || connector is DatabaseConnectionProperties)
                {
                    return Severity.Enterprise;
                }
                return Severity.LocalDatabase;
            }
            if (a is FileSystemDatastore)
            {
                return Severity.FileSystem;
            }
            if (a is PluginDatastore)
            {
                return Severity.Plugin;
            }
            if (a is Database)
            {
                // A plain Database counts as local only when its local path has the extension
                // checked here. Every other database is treated as Enterprise.
                if (CommonBP.HasExtension(a.GetPath().LocalPath, "컒흹"))
                {
                    return Severity.LocalDatabase;
                }
                return Severity.Enterprise;
            }
            return Severity.Unknown;
        }

        /// <summary>
        /// The success flag of TryGetDatasetSource is ignored, and the result depends only on
        /// whether a datastore came back. Without one the answer is Unknown.
        /// </summary>
        public static Severity GetDatastoreKindFromPath(string a)
        {
            Datastore datastore;
            FeatureDatasetDefinition featureDatasetDefinition;
            string text;
            DatasetUtilities.TryGetDatasetSource(a, out datastore, out featureDatasetDefinition, out text);
            if (datastore == null)
            {
                return Severity.Unknown;
            }
            return datastore.GetDatastoreKind();
        }

        /// <summary>
        /// Decides by extension alone and checks both the full path and the first part of its
        /// split, so a dataset path nested inside a container file is classified by that container.
        /// The Enterprise test comes first and wins if both tests match. Anything that matches no
        /// test is FileSystem.
        /// </summary>
        public static Severity ClassifyPath(string a)
        {
            string text = PathSplitter.Split(a).Item1;
            if (CommonBP.HasExtension(a, StringResourceDecoder.Decrypt("", 59079)) || CommonBP.HasExtension(text, StringResourceDecoder.Decrypt("", 59079)))
            {
                return Severity.Enterprise;
            }
            if (CommonBP.HasExtension(a, StringResourceDecoder.Decrypt("", 57357)) || CommonBP.HasExtension(text, StringResourceDecoder.Decrypt("", 57357)) || CommonBP.HasExtension(a, StringResourceDecoder.Decrypt("", 58439)))
            {
                return Severity.LocalDatabase;
            }
            return Severity.FileSystem;
        }

        /// <summary>
        /// Only feature and annotation layers carry a shape type here. Every other map member, such
        /// as a raster layer or a table, gives Unknown.
        /// </summary>
        internal static GeometryType GetGeometryType(this MapMember a)
        {
            FeatureLayer featureLayer = a as FeatureLayer;
            if (featureLayer != null)
            {
                return featureLayer.ShapeType.ToGeometryType();
            }
            AnnotationLayer annotationLayer = a as AnnotationLayer;
            if (annotationLayer != null)
            {
                return annotationLayer.ShapeType.ToGeometryType();
            }
            return GeometryType.Unknown;
        }

        public static string GetDatasetBaseName(string a)
        {
            if (!StringHasValueExtensions.HasValue(a))
            {
                return string.Empty;
            }
            var tuple = PathSplitter.Split(a);
            string text = tuple.Item1;
            string text2 = tuple.Item2;
            // An empty second part of the split, for example a path that ends at a container,
            // gives an empty name instead of an exception.
            if (!StringHasValueExtensions.HasValue(text2))
            {
                return string.Empty;
            }
            // For paths under the checked container type, the leading dot-separated qualifiers are
            // dropped. Everything after the second dot is kept, or after the first dot when there
            // is only one.
            if (CommonBP.HasExtension(text, StringResourceDecoder.Decrypt("", 59217)) || CommonBP.HasExtension(PathSplitter.Split(text).Item1, StringResourceDecoder.Decrypt("", 59217)))
            {
                int num = text2.IndexOf('.');
                int num2 = text2.IndexOf('.', num + 1);
                // Worked cases: "a.b.c" gives num=1 and num2=3, so "c" is kept. "a.b" gives
                // num2=-1, so "b" is kept. With no dot at all, num=-1, so Substring(0) keeps the
                // whole name.
                text2 = text2.Substring((num2 < 0 ? num : num2) + 1);
            }
            return Path.GetFileNameWithoutExtension(text2);
        }

        /// <summary>
        /// Opens the dataset for path b according to the kind of layer a and returns whether one
        /// was found. d lets a feature class that sits inside a feature dataset be returned when
        /// the path names it directly. Layer types not handled below return false.
        /// </summary>
        public static bool TryGetDataset(MapMember a, string b, out Dataset c, bool d = false)
        {
            c = null;
            Datastore datastore;
            FeatureDatasetDefinition featureDatasetDefinition;
            string text;
            if (!DatasetUtilities.TryGetDatasetSource(b, out datastore, out featureDatasetDefinition, out text))
            {
                return false;
            }
            if (a is BasicFeatureLayer)
            {
                // When the source names a feature dataset, the class is opened as a child of that
                // dataset. Both opens must succeed.
                if (featureDatasetDefinition != null)
                {
                    string featureDatasetName = featureDatasetDefinition.GetName();
                    FeatureDataset featureDataset;
                    FeatureClass featureClass;
                    if (DatasetUtilities.TryOpenDataset<FeatureDataset>(datastore, featureDatasetName, out featureDataset) && DatasetUtilities.TryOpenChildDataset<FeatureClass>(featureDataset, text, out featureClass))
                    {
                        c = featureClass;
                    }
                }
                else
                {
                    FeatureClass featureClass;
                    if (DatasetUtilities.TryOpenDataset<FeatureClass>(datastore, text, out featureClass))
                    {
                        FeatureDataset featureDataset2 = featureClass.GetFeatureDataset();
                        // If d is false, a class reached directly but actually belonging to a
                        // feature dataset is rejected, and c stays null.
                        if (d || featureDataset2 == null)
                        {
                            c = featureClass;
                        }
                    }
                }
            }
            else if (a is RasterLayer)
            {
                Uri uri = datastore.GetPath();
                // A file-system source is reopened as a raster-type datastore at the same URI, so
                // that rasters can be opened by file name. Other datastores are used as they are.
                bool flag = datastore is FileSystemDatastore;
                if (flag)
                {
                    datastore = new FileSystemDatastore(new FileSystemConnectionPath(uri, FileSystemDatastoreType.Raster));
                }
                RasterDataset rasterDataset;
                if (DatasetUtilities.TryOpenDataset<RasterDataset>(datastore, text, out rasterDataset))
                {
                    c = rasterDataset;
                    return true;
                }
                string text2 = uri.LocalPath;
                // Fallback for file-system rasters only: the top level of the folder is scanned
                // for files that share the requested base name. For "elev.tif" the pattern is
                // "elev*.*", and the first file in the returned order that opens as a raster is
                // used.
                if (flag && Directory.Exists(text2))
                {
                    string text3 = string.Concat(Path.GetFileNameWithoutExtension(text), "*.*");
                    string[] array = Directory.GetFiles(text2, text3, SearchOption.TopDirectoryOnly);
                    for (int i = 0; i < array.Length; i++)
                    {
                        string text4 = array[i];
                        if (DatasetUtilities.TryOpenDataset<RasterDataset>(datastore, Path.GetFileName(text4), out rasterDataset))
                        {
                            c = rasterDataset;
                            return true;
                        }
                    }
                }
            }
            else
            {
                MosaicLayer mosaicLayer = a as MosaicLayer;
                if (mosaicLayer != null)
                {
                    MosaicDataset mosaicDataset;
                    if (DatasetUtilities.TryOpenDataset<MosaicDataset>(datastore, text, out mosaicDataset))
                    {
                        c = mosaicDataset;
                    }
                }
                else
                {
                    StandaloneTable standaloneTable = a as StandaloneTable;
                    if (standaloneTable != null)
                    {
                        Table table;
                        if (DatasetUtilities.TryOpenDataset<Table>(datastore, text, out table))
                        {
                            c = table;
                        }
                    }
                }
            }
            // Success is judged only by whether a dataset was assigned. The raster branch returns
            // early on success, and every other branch falls through to this line.
            return c != null;
        }
    }
}
