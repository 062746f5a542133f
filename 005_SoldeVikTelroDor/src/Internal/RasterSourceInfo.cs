/*
 * Describes a raster source, built from either a raster layer or a raster dataset, as string
 * key/value pairs. Each public property finds the underlying dataset or spatial reference through
 * two private helpers, which use the dataset given at construction first and fall back to the
 * layer. Every getter except Location catches any exception and returns null. InfoEntries reads
 * the properties in a fixed order and skips null or empty values. GetProperties runs that
 * enumeration inside QueuedTask.Run and collects it into a dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.Raster;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class RasterSourceInfo : IRecordProperties
    {
        // Data sources; one each
        private readonly BasicRasterLayer _layer;
        /// <summary>
        /// Each constructor sets only one of these two fields, so the other stays null and every
        /// getter checks which one is present.
        /// </summary>
        private readonly BasicRasterDataset _dataset;

        internal RasterSourceInfo(BasicRasterLayer a)
        {
            _layer = a;
        }

        internal RasterSourceInfo(BasicRasterDataset a)
        {
            _dataset = a;
        }

        internal static class InfoKeys
        {
            public static string Name;
            public static string Category;
            public static string Location;
            public static string RasterDataset;
            public static string SpatialReferenceName;
            public static string Units;

            /// <summary>
            /// These strings label the entries in InfoEntries and become the dictionary keys in
            /// GetProperties. The key for SpatialReferenceName is "SpatialReference", not the
            /// member name. The fields are public and writable, so assigning one changes the keys
            /// emitted from then on.
            /// </summary>
            static InfoKeys()
            {
                Name = "Name";
                Category = "Category";
                Location = "Location";
                RasterDataset = "RasterDataset";
                SpatialReferenceName = "SpatialReference";
                Units = "Units";
            }
        }

        public string Name
        {
            get
            {
                try
                {
                    var t = SourceDataset;
                    if (t is null) return null;

                    var lyr = _layer;
                    if (lyr is not null)
                    {
                        // For a layer bound through a raster band connection, the connection's
                        // band name takes precedence over the dataset's own name.
                        if (lyr.GetDataConnection() is CIMRasterBandDataConnection rd) return rd.RasterBandName;
                    }

                    return t.GetName();
                }
                catch
                {
                    return null;
                }
            }
        }

        public string Category
        {
            get
            {
                try
                {
                    var t = SourceDataset;
                    if (t is null) return null;
                    // The dataset's local path is turned into a path item, and that item's type
                    // string is reported as the category.
                    var itemPath = t.GetPath().LocalPath;
                    var item = ItemFactory.Instance.Create(itemPath, ItemFactory.ItemType.PathItem);
                    if (item is null) return null;
                    return item.Type;
                }
                catch
                {
                    return null;
                }
            }
        }

        public string Location
        {
            get
            {
                var t = SourceDataset;
                if (t is null) return null;
                // Unlike the other getters, this one has no try/catch, so an exception here
                // propagates out of the InfoEntries enumeration and out of GetProperties.
                if (t.GetDatastore() is Geodatabase gdb)
                {
                    return gdb.GetPath().LocalPath;
                }

                return t.GetDatastore().GetPath().LocalPath;
            }
        }

        public string RasterDataset
        {
            get
            {
                try
                {
                    var t = SourceDataset;
                    // With no source this returns an empty string, but on an exception it returns
                    // null. InfoEntries drops both.
                    if (t is null) return string.Empty;
                    // A RasterBand source reports its own name. Otherwise only a layer with a band
                    // connection yields a value, namely the connection's dataset.
                    if (t is RasterBand band) return band.GetName();
                    var lyr = _layer;
                    if (lyr is not null)
                    {
                        if (lyr.GetDataConnection() is CIMRasterBandDataConnection rd) return rd.Dataset;
                    }

                    return string.Empty;
                }
                catch
                {
                    return null;
                }
            }
        }

        public string SpatialReferenceName
        {
            get
            {
                try
                {
                    var spatialRef = SpatialReference;
                    if (spatialRef is null) return null;

                    return spatialRef.Name;
                }
                catch
                {
                    return null;
                }
            }
        }

        public string Units
        {
            get
            {
                try
                {
                    var sr = SpatialReference;
                    if (sr is null) return null;

                    // An unknown spatial reference reports no units rather than a placeholder.
                    if (sr.IsUnknown) return null;

                    var u = sr.Unit;
                    var str = u.Name;
                    if (!string.IsNullOrEmpty(str)) return str;

                    // With an empty unit name, the conversion factor is shown in parentheses after
                    // a leading space. For example, a factor of 1 gives " (1)". Other unit kinds
                    // give an empty string, which InfoEntries skips.
                    string unit;
                    switch (u)
                    {
                        case LinearUnit lu:
                            unit = $" ({lu.ConversionFactor})";
                            break;
                        case AngularUnit au:
                            unit = $" ({au.ConversionFactor})";
                            break;
                        default:
                            unit = string.Empty;
                            break;
                    }

                    return unit;
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>Key/value tuples.</summary>
        public IEnumerable<Tuple<string, string>> InfoEntries
        {
            get
            {
                // Each property is read exactly once, and only when the caller enumerates. The
                // entries always come out in this order, and each key appears at most once.
                var name = Name;
                if (!string.IsNullOrEmpty(name)) yield return Tuple.Create(InfoKeys.Name, name);
                var category = Category;
                if (!string.IsNullOrEmpty(category)) yield return Tuple.Create(InfoKeys.Category, category);
                var location = Location;
                if (!string.IsNullOrEmpty(location)) yield return Tuple.Create(InfoKeys.Location, location);
                var rasterDataset = RasterDataset;
                if (!string.IsNullOrEmpty(rasterDataset)) yield return Tuple.Create(InfoKeys.RasterDataset, rasterDataset);
                var spatialReferenceName = SpatialReferenceName;
                if (!string.IsNullOrEmpty(spatialReferenceName)) yield return Tuple.Create(InfoKeys.SpatialReferenceName, spatialReferenceName);
                var units = Units;
                if (!string.IsNullOrEmpty(units)) yield return Tuple.Create(InfoKeys.Units, units);
            }
        }

        private SpatialReference SpatialReference
        {
            get
            {
                var ds = _dataset;
                // The spatial reference from the dataset's definition is preferred. The layer's
                // spatial reference is used when there is no dataset or the definition has none.
                var srs = ds is not null ? ds.GetDefinition().GetSpatialReference() : null;
                if (srs is null)
                {
                    var lyr = _layer;
                    return lyr is not null ? lyr.GetSpatialReference() : null;
                }

                return srs;
            }
        }

        private BasicRasterDataset SourceDataset
        {
            get
            {
                var ds = _dataset;
                // A dataset given at construction is returned directly. Otherwise the layer's
                // raster is fetched to reach its dataset, and that raster is disposed in the
                // finally block after GetRasterDataset returns.
                if (ds is not null) return _dataset;
                var lyr = _layer;
                var raster = lyr is not null ? lyr.GetRaster() : null;
                try
                {
                    return raster is not null ? raster.GetRasterDataset() : null;
                }
                finally
                {
                    raster?.Dispose();
                }
            }
        }

        /// <summary>
        /// ToDictionary throws on a duplicate key. Because InfoEntries emits each key at most once,
        /// that can only happen if two InfoKeys fields have been set to equal strings.
        /// </summary>
        public async Task<Dictionary<string, string>> GetProperties()
            => await QueuedTask.Run(() => InfoEntries.ToDictionary(a => a.Item1, a => a.Item2));
    }
}
