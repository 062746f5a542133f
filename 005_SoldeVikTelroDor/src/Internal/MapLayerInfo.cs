/*
 * Collects descriptive metadata about a single map member or a bare dataset and reports it as
 * labelled string pairs. Each instance wraps exactly one of the two sources. Most properties first
 * resolve RelatedDataset, which prefers the dataset reached through the map member and otherwise
 * uses the stored dataset. Properties reads the getters in a fixed order and skips blank results.
 * GetProperties runs that enumeration inside QueuedTask.Run, where ArcGIS Pro data-access calls
 * are expected to execute, and turns the pairs into a dictionary.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.Mapping;
using ArcGIS.Core.Data.Raster;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Each constructor sets exactly one of the two fields and leaves the other null, so every
    /// getter has to handle either source being absent.
    /// </summary>
    internal sealed class MapLayerInfo : IRecordProperties
    {
        /// <summary>
        /// Null when the instance was built from a Dataset. Getters use that null to skip
        /// layer-only lookups such as spatial reference, data connection and display table.
        /// </summary>
        private readonly MapMember _mapMember;
        /// <summary>
        /// Set only by the Dataset constructor. It is read solely as the fallback inside
        /// RelatedDataset.
        /// </summary>
        private readonly Dataset _dataset;

        public MapLayerInfo(Dataset dataset)
        {
            // The parameter-name text for the exception comes from StringResourceDecoder rather
            // than a literal.
            if (dataset == null)
                throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 58371));
            _dataset = dataset;
        }

        public MapLayerInfo(MapMember mapMember)
        {
            if (mapMember == null)
                throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 58105));
            _mapMember = mapMember;
        }

        /// <summary>
        /// A null layer and a layer that cgqk cannot turn into a MapMember both end in the same
        /// ArgumentNullException.
        /// </summary>
        public MapLayerInfo(ILayer layer)
        {
            MapMember mapMember = layer != null ? EnvelopeExtractor.cgqk<MapMember>(layer) : null;
            if (mapMember == null)
                throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 57813));
            _mapMember = mapMember;
        }

        /// <summary>
        /// Empty when no dataset resolves. With a map member, the name derived from its data
        /// connection wins, and the dataset's own name is used only when that result is null. An
        /// empty string from dsva is returned as is.
        /// </summary>
        public string Name
        {
            get 
            {
                Dataset dataset = RelatedDataset;
                if (dataset == null)
                    return string.Empty;
                
                if (this._mapMember is null)
                    return dataset.GetName();

                string name = wkn.dsva(this._mapMember.GetDataConnection());
                if (name != null) return name;
                else return dataset.GetName();
            }
        }

        /// <summary>
        /// Any exception in either branch is swallowed, and the getter then yields an empty string
        /// rather than failing the whole property list.
        /// </summary>
        public string Category
        {
            get
            {
                string category = null;
                try
                {
                    MapMember layer = _mapMember;
                    // The null test sends dataset-only instances straight to the else branch, and
                    // dszm is consulted only for a real map member.
                    var IsStandaloneTable = layer is not null && InstanceHolder04213.dszm(layer);
                    if (true == IsStandaloneTable)
                    {
                        string dsc = InstanceHolder04313.dszo(_mapMember);
                        // Only these two dataset type strings are renamed to layer terms; any
                        // other value from dszo passes through unchanged.
                        if ("FeatureClass".Equals(dsc)) dsc = "FeatureLayer";
                        if ("RasterDataset".Equals(dsc)) dsc = "RasterLayer";
                        string ext = "";
                        Dataset ds = RelatedDataset;
                        if (ds is FeatureClass) ext = " (Standalone Features)";
                        else if (ds is Table) ext = " (Standalone Table)";
                        else ext = "";
                        // For example, dsc "FeatureLayer" over a FeatureClass gives
                        // "FeatureLayer", then the decoded text, then " (Standalone Features)". A
                        // dataset that is neither kind gets no suffix.
                        category = $"{dsc}{StringResourceDecoder.Decrypt("", 57438)}{ext}";
                    }
                    else
                    {
                        // A dataset-only instance gets a null connection here, so it always falls
                        // to the generic dataset path below.
                        CIMDataConnection connection = _mapMember != null ? MapMemberConnectionResolver.dssk(_mapMember) : null;
                        if (connection is CIMRasterBandDataConnection bandConnection)
                        {
                            // For band connections the catalog item is built from the path of the
                            // single band that wjy.dstw selects, not the whole raster. If the
                            // dataset is not a RasterDataset, category stays null.
                            if (RelatedDataset is RasterDataset rasterDataset)
                            {
                                string path = DatasetNamer.drge(rasterDataset.GetBand(wjy.dstw(bandConnection)));
                                var item = ItemFactory.Instance.Create(path);
                                category = item?.TypeID;
                            }
                        }
                        else
                        {
                            Dataset ds = RelatedDataset;
                            if (ds != null)
                            {
                                string path = DatasetNamer.drge(ds);
                                var item = ItemFactory.Instance.Create(path);
                                category = item?.TypeID;
                            }
                        }
                    }
                }
                catch { }
                // Null from any path, including a null item or a swallowed exception, is
                // normalised to empty.
                return category ?? string.Empty;
            }
        }

        /// <summary>
        /// Returns "Annotation", "Dimension" or empty. The finally block disposes the definition on
        /// every return path.
        /// </summary>
        public string FeatureClassType
        {
            get
            {
                var rc = RelatedDataset as FeatureClass;
                if (rc is null) return string.Empty;
                var definition = rc.GetDefinition();
                try
                {
                    if (definition is AnnotationFeatureClassDefinition)
                        return "Annotation";
                    return (definition is DimensionFeatureClassDefinition) ? "Dimension" : string.Empty;
                }
                finally
                {
                    if (definition != null) definition.Dispose();
                }
            }
        }

        public string GeometryType
        {
            get
            {
                var rc = RelatedDataset as FeatureClass;
                if (rc == null) return string.Empty;
                var definition = rc.GetDefinition();
                try
                {
                    var sGeomType = definition.GetShapeType();
                    // The m-aware marker is added only when the shape type is known, while z-aware
                    // depends on HasZ alone. A Polyline with M and Z values gives "Polyline
                    // [m-aware] [z-aware]".
                    string m = definition.HasM() && sGeomType != ArcGIS.Core.Geometry.GeometryType.Unknown ? " [m-aware]" : string.Empty;
                    string z = definition.HasZ() ? " [z-aware]" : string.Empty;
                    // The enum is qualified in full above because this class's own GeometryType
                    // property would otherwise shadow it.
                    return $"{sGeomType}{m}{z}";
                }
                finally
                {
                    if (definition != null) definition.Dispose();
                }
            }
        }

        /// <summary>
        /// A geodatabase datastore is described by DatastoreNameReader. Any other dataset falls
        /// back to dtac, and a null path becomes empty.
        /// </summary>
        public string Location
        {
            get
            {
                Dataset core = RelatedDataset;
                var ds = core != null ? core.GetDatastore() : null;
                if (ds is Geodatabase gd) return DatastoreNameReader.drui(gd);
                Dataset dataset = RelatedDataset;
                string path = dataset != null ? InstanceHolder05013.dtac(dataset) : null;
                return path ?? string.Empty;
            }
        }

        /// <summary>
        /// Returns empty when the dataset is not a feature class, but null when dsym or the feature
        /// dataset is missing. Properties treats both the same because it tests with
        /// IsNullOrWhiteSpace.
        /// </summary>
        public string FeatureDatasetName
        {
            get
            {
                var fc = RelatedDataset as FeatureClass;
                if (fc is null) return string.Empty;
                var featureClass = InstanceHolder02913.dsym(fc);
                if (featureClass == null) return null;
                var fds = featureClass.GetFeatureDataset();
                if (fds == null) return null;
                return fds.GetName();
            }

        }

        /// <summary>
        /// A RasterBand dataset is named directly. Otherwise only a BasicRasterLayer whose
        /// connection targets a single band yields a name.
        /// </summary>
        public string RasterBandName
        {
            get
            {
                Dataset dataset = RelatedDataset;
                if (dataset == null) return string.Empty;
                if (dataset is RasterBand band) return InstanceHolder05313.dtai(band);
                if (_mapMember is BasicRasterLayer)
                {
                    if (_mapMember.GetDataConnection() is CIMRasterBandDataConnection bandConnection)
                        return InstanceHolder00914.dswy(bandConnection);
                }
                return string.Empty;
            }
        }

        #region Spatial Reference related properties

        /// <summary>
        /// The layer's spatial reference is tried first and the dataset's is the fallback. A
        /// missing reference gives empty, while an exception gives null.
        /// </summary>
        public string? SpatialReferenceText
        {
            get
            {
                try
                {
                    SpatialReference sr = null;
                    if (this._mapMember is Layer layer)
                        sr = layer.GetSpatialReference();
                    if (sr == null)
                    {
                        var fc = RelatedDataset;
                        if (fc is not null) sr = InstanceHolder05513.dtam(fc);
                    }
                    return sr != null ? sr.Name : string.Empty;
                }
                catch { return null; }
            }
        }

        /// <summary>
        /// Uses the same layer-then-dataset lookup as SpatialReferenceText. The unit name is
        /// preferred, and the conversion factor is used only when the name is empty. An unnamed
        /// linear unit with factor 0.3048 yields "0.3048", formatted in the current culture.
        /// </summary>
        public string? UnitDescription
        {
            get
            {
                try
                {
                    SpatialReference sr = null;
                    if (this._mapMember is Layer layer)
                        sr = layer.GetSpatialReference();
                    if (sr == null)
                    {
                        var fc = RelatedDataset;
                        if (fc is not null) sr = InstanceHolder05513.dtam(fc);
                    }
                    if (sr is not null && sr.Unit is var units && units is not null)
                    {
                        if (!string.IsNullOrEmpty(units.Name))
                            return units.Name;
                        else if (units is LinearUnit linearUnit)
                            return $"{linearUnit.ConversionFactor}";
                        else if (units is AngularUnit angularUnit)
                            return $"{angularUnit.ConversionFactor}";
                        else return string.Empty;
                    }
                }
                catch { return null; }
                // Reached when no spatial reference or unit is found.
                return string.Empty;
            }
        }

        #endregion

        /// <summary>
        /// Feature classes derive from Table in the ArcGIS data model, so they are counted too. Any
        /// other dataset, or none, gives 0.
        /// </summary>
        public long RowCount
        {
            get
            {
                if (RelatedDataset is not ArcGIS.Core.Data.Table table) return 0L;
                return table.GetCount();
            }
        }

        /// <summary>
        /// Only map members that implement IDisplayTable get a count, obtained through dtbc and
        /// then dtbe. Everything else returns 0.
        /// </summary>
        public long DisplayRowCount
        {
            get
            {
                if (_mapMember is IDisplayTable table)
                {
                    var disptbl = InstanceHolder06312.dtbc(table);
                    return InstanceHolder06412.dtbe(disptbl);
                }
                return 0L;
            }
        }

        /// <summary>
        /// Properties is lazy, so every getter actually runs on the QueuedTask thread during
        /// ToDictionary. ToDictionary throws if two yielded pairs share a key, so the
        /// ItemMetadataKeys values must all differ.
        /// </summary>
        public Task<Dictionary<string, string>> GetProperties()
        {
            return QueuedTask.Run(() =>
            {
                var tuples = this.Properties;
                return tuples.ToDictionary(a=>a.Item1, a=>a.Item2);
            });
        }

        /// <summary>
        /// Gets dataset info
        /// </summary>
        public IEnumerable<Tuple<string, string>> Properties
        {
            // This is an iterator, so each getter runs only when enumeration reaches it, and every
            // new enumeration recomputes every value. Pairs whose value is null, empty or
            // whitespace are left out.
            get
            {
                string p2 = Name;
                if (!string.IsNullOrWhiteSpace(p2)) yield return System.Tuple.Create<string, string>(ItemMetadataKeys.Name, p2);
                string type = Category;
                if (!string.IsNullOrWhiteSpace(type)) yield return System.Tuple.Create<string, string>(ItemMetadataKeys.Type, type);
                string featAnnoDim = FeatureClassType;
                if (!string.IsNullOrWhiteSpace(featAnnoDim)) yield return System.Tuple.Create<string, string>(ItemMetadataKeys.Category2, featAnnoDim);
                string geomType = GeometryType;
                if (!string.IsNullOrWhiteSpace(geomType)) yield return System.Tuple.Create<string, string>(ItemMetadataKeys.GeometryType, geomType);
                string location = Location;
                if (!string.IsNullOrWhiteSpace(location)) yield return System.Tuple.Create<string, string>(ItemMetadataKeys.Location, location);
                string featDs = FeatureDatasetName;
                if (!string.IsNullOrWhiteSpace(featDs)) yield return System.Tuple.Create<string, string>(ItemMetadataKeys.FeatureDataset, featDs);
                string bandName = RasterBandName;
                if (!string.IsNullOrWhiteSpace(bandName)) yield return System.Tuple.Create<string, string>(ItemMetadataKeys.Units, bandName);
                string spatialRefName = SpatialReferenceText;
                if (!string.IsNullOrWhiteSpace(spatialRefName)) yield return System.Tuple.Create<string, string>(ItemMetadataKeys.SourcePath, spatialRefName);
                string uom = UnitDescription;
                if (!string.IsNullOrWhiteSpace(uom)) yield return System.Tuple.Create<string, string>(ItemMetadataKeys.DataDefinition, uom);
            }
        }

        /// <summary>
        /// Recomputed on every access, so a single getter may resolve the dataset more than once.
        /// For a map-member instance, _dataset is null, so the result is null whenever dtbi yields
        /// nothing.
        /// </summary>
        private Dataset RelatedDataset
        {
            get
            {
                Dataset dataset = _mapMember != null ? InstanceHolder06612.dtbi(_mapMember) : null;
                return dataset ?? _dataset;
            }
        }

        /// <summary>
        /// The key strings are read from the InstanceHolder calls once, when the class's static
        /// fields are first initialised, and are then shared by every MapLayerInfo.
        /// </summary>
        internal static class ItemMetadataKeys
        {
            public static string Name = InstanceHolder04210.ctaq();
            public static string Type = InstanceHolder06812.dtbm();
            public static string Category2 = InstanceHolder06912.dtbo();
            public static string GeometryType = InstanceHolder07012.dtbq();
            public static string Location = InstanceHolder04010.ctam();
            public static string FeatureDataset = InstanceHolder07112.dtbs();
            public static string Units = InstanceHolder07212.dtbu();
            public static string SourcePath = InstanceHolder07312.dtbw();
            public static string DataDefinition = InstanceHolder07412.dtby();
        }
    }
}
