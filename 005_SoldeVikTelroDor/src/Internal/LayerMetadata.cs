/*
 * Collects display metadata for a feature class, given either directly or through a feature layer,
 * and returns it as labelled string pairs. Each property getter first finds the feature class
 * through GetTable, or the spatial reference through GetSpatialReference. It then turns one aspect
 * into text and, except for Location, returns null if anything throws. Properties reads the
 * getters in a fixed order and yields only non-empty values, each paired with a label from
 * MetadataLabels. GetProperties runs that enumeration inside QueuedTask.Run and collects the pairs
 * into a dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.Mapping;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class LayerMetadata : IRecordProperties
    {
        /// <summary>
        /// Each constructor sets only one of these two fields and leaves the other null, so every
        /// lookup has to test both.
        /// </summary>
        private readonly BasicFeatureLayer _Layer;
        private readonly FeatureClass _Table;

        #region Constructors

        /// <summary>
        /// With only the layer stored, the feature class is looked up again from the layer on every
        /// GetTable call.
        /// </summary>
        internal LayerMetadata(BasicFeatureLayer layer)
        {
            _Layer = layer;
        }

        /// <summary>
        /// With no layer, Name skips the data-connection switch and Category skips the
        /// service-layer branch.
        /// </summary>
        internal LayerMetadata(FeatureClass fc)
        {
            _Table = fc;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The table check comes first, so a layer whose feature class cannot be found gets null
        /// even when it has a connection. A standard connection is named by WorkspaceHelper and a
        /// feature dataset connection by FeatureDatasetHelper. Any other connection type, and any
        /// instance without a layer, falls through to DatasetNameResolver.
        /// </summary>
        public string Name
        {
            get
            {
                try
                {
                    var fc = GetTable();
                    if (fc == null)
                        return null;

                    if (_Layer != null)
                    {
                        switch (_Layer.GetDataConnection())
                        {
                            case CIMStandardDataConnection standardDataConnection:
                                return WorkspaceHelper.GetConnectionName(standardDataConnection);
                            case CIMFeatureDatasetDataConnection datasetDataConnection:
                                return FeatureDatasetHelper.GetDatasetName(datasetDataConnection);
                        }
                    }
                    return DatasetNameResolver.GetName(fc);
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
                    // Service layers are handled before the table lookup, so a service layer still
                    // gets a category when GetTable returns null. Only the suffix chosen on the
                    // next lines depends on whether a table was found.
                    if (_Layer != null && LayerHelper.IsServiceLayer(_Layer))
                    {
                        var serviceType = LayerHelper.GetServiceType(_Layer);
                        // Two specific service type values are replaced by other values before the
                        // parts are joined.
                        if (serviceType == StringResourceDecoder.Decrypt("", 59298))
                            serviceType = StringResourceDecoder.Decrypt("", 63130);
                        if (serviceType == StringResourceDecoder.Decrypt("", 62072))
                            serviceType = StringResourceDecoder.Decrypt("", 61547);
                        var source = GetTable() != null
                                         ? StringResourceDecoder.Decrypt("", 62240)
                                         : StringResourceDecoder.Decrypt("", 63112);
                        return string.Concat(serviceType, StringResourceDecoder.Decrypt("", 59984), source);
                    }
                    var fc = GetTable();
                    if (fc == null)
                        return null;

                    // For ordinary data, the dataset name is used as a path to create a path item.
                    // The item's type id becomes the category, or null if no item is created.
                    var name = DatasetNameResolver.GetName(fc);
                    var item = ItemFactory.Instance.Create(name, ItemFactory.ItemType.PathItem);
                    return item != null ? ItemHelper.GetTypeID(item) : null;
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Any definition other than annotation or dimension gives an empty string, which
        /// Properties then leaves out. The using block disposes the definition.
        /// </summary>
        public string DatasetKind
        {
            get
            {
                try
                {
                    var fc = GetTable();
                    if (fc == null)
                        return null;
                    using (var fcDef = fc.GetDefinition())
                    {
                        return fcDef is AnnotationFeatureClassDefinition
                                   ? "Annotation"
                                   : fcDef is DimensionFeatureClassDefinition
                                       ? "Dimension"
                                       : string.Empty;
                    }
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Z is not marked for multipatch shapes, but M is added for any shape type. For example, a
        /// polyline with Z and M gives "Polyline (Z) (M)", while a multipatch with Z and no M gives
        /// just "Multipatch".
        /// </summary>
        public string GeometryType
        {
            get
            {
                try
                {
                    var fc = GetTable();
                    if (fc == null)
                        return null;
                    using (var fcDef = fc.GetDefinition())
                    {
                        var geomType = fcDef.GetShapeType();
                        var zTrailer = fcDef.HasZ() && geomType != ArcGIS.Core.Geometry.GeometryType.Multipatch
                                           ? " (Z)"
                                           : string.Empty;
                        var mTrailer = fcDef.HasM()
                                           ? " (M)"
                                           : string.Empty;
                        return $"{geomType}{zTrailer}{mTrailer}";
                    }
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// This getter has no try/catch, so an exception here escapes from Properties and faults
        /// the task returned by GetProperties. A geodatabase datastore is described by
        /// DatastoreNameReader. Any other datastore uses the local path of the table's URI.
        /// </summary>
        public string Location
        {
            get
            {
                var table = GetTable();
                if (table == null)
                    return null;
                var geodatabase = table.GetDatastore() as Geodatabase;
                return geodatabase != null
                           ? DatastoreNameReader.GetPath(geodatabase)
                           : table.GetPath().LocalPath;
            }
        }

        /// <summary>
        /// Returns null when the feature class is not inside a feature dataset, so Properties then
        /// leaves this entry out.
        /// </summary>
        public string DatasetName
        {
            get
            {
                try
                {
                    var fc = GetTable();
                    if (fc == null)
                        return null;
                    var dataset = fc.GetFeatureDataset();
                    return dataset != null
                               ? FeatureDatasetHelper.GetName(dataset)
                               : null;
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
                    var sr = GetSpatialReference();
                    return sr != null
                               ? SpatialReferenceHelper.GetName(sr)
                               : null;
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// A unit type from SpatialReferenceHelper is used when it is non-empty. Otherwise linear
        /// units show a prefix plus the conversion factor with "m", and angular units show it with
        /// "rad". For example, a linear factor of 0.3048 gives the prefix followed by "0.3048m".
        /// Other unit kinds give an empty string, which Properties omits.
        /// </summary>
        public string UnitName
        {
            get
            {
                string description;
                try
                {
                    var sr = GetSpatialReference();
                    if (sr == null)
                        return null;

                    var unit = sr.Unit;
                    var unitType = SpatialReferenceHelper.GetUnitType(unit);
                    if (!string.IsNullOrEmpty(unitType))
                        description = unitType;
                    else if (unit is LinearUnit linearUnit)
                        description = $"{StringResourceDecoder.Decrypt("", 58631)}{linearUnit.ConversionFactor}m";
                    else if (unit is AngularUnit angularUnit)
                        description = $"{StringResourceDecoder.Decrypt("", 58631)}{angularUnit.ConversionFactor}rad";
                    else
                        description = string.Empty;
                }
                catch
                {
                    description = null;
                }
                return description;
            }
        }

        /// <summary>
        /// This reads _Table directly instead of calling GetTable. For an instance built from a
        /// layer, it therefore goes straight to the layer's spatial reference. It also falls back
        /// to the layer only when the feature class yields no spatial reference.
        /// </summary>
        private SpatialReference GetSpatialReference()
        {
            var fc = _Table;
            var sr = fc != null
                         ? FeatureClassHelper.GetSpatialReference(fc)
                         : null;
            if (sr != null)
                return sr;

            var layer = _Layer;
            if (layer == null)
                return null;

            return LayerHelper.GetSpatialReference(layer);
        }

        /// <summary>
        /// A layer's table is passed through FeatureClassHelper.GetBaseFeatureClass, so the
        /// metadata describes that returned class. Nothing is cached, so each getter repeats this
        /// lookup.
        /// </summary>
        private FeatureClass GetTable()
        {
            var fc = _Table;
            if (fc != null)
                return fc;

            var layer = _Layer;
            if (layer == null)
                return null;

            var layerFc = LayerHelper.GetTable(layer);
            if (layerFc == null)
                return null;

            fc = FeatureClassHelper.GetBaseFeatureClass(layerFc);
            return fc;
        }

        /// <summary>
        /// This is a lazy iterator, so no getter runs until the sequence is enumerated. Each getter
        /// runs once per enumeration, and the yield order is fixed. GetProperties enumerates it
        /// inside QueuedTask.Run, which puts these ArcGIS data calls on the ArcGIS Pro worker
        /// thread.
        /// </summary>
        public IEnumerable<Tuple<string, string>> Properties
        {
            get
            {
                var name = Name;
                if (!string.IsNullOrEmpty(name))
                    yield return Tuple.Create(MetadataLabels.Name, name);
                var category = Category;
                if (!string.IsNullOrEmpty(category))
                    yield return Tuple.Create(MetadataLabels.Category, category);
                var datasetKind = DatasetKind;
                if (!string.IsNullOrEmpty(datasetKind))
                    yield return Tuple.Create(MetadataLabels.DatasetKind, datasetKind);
                var geometryType = GeometryType;
                if (!string.IsNullOrEmpty(geometryType))
                    yield return Tuple.Create(MetadataLabels.GeometryType, geometryType);
                var location = Location;
                if (!string.IsNullOrEmpty(location))
                    yield return Tuple.Create(MetadataLabels.Location, location);
                var datasetName = DatasetName;
                if (!string.IsNullOrEmpty(datasetName))
                    yield return Tuple.Create(MetadataLabels.DatasetName, datasetName);
                var sr = SpatialReferenceName;
                if (!string.IsNullOrEmpty(sr))
                    yield return Tuple.Create(MetadataLabels.SpatialReferenceName, sr);
                var unitName = UnitName;
                if (!string.IsNullOrEmpty(unitName))
                    yield return Tuple.Create(MetadataLabels.UnitName, unitName);
            }
        }

        // we only have read access here
        public Task<Dictionary<string, string>> GetProperties()
        {
            // ToDictionary throws if two labels have the same text or a label is null. That
            // exception would fault the returned task.
            return QueuedTask.Run(() => Properties.ToDictionary(a => a.Item1, a => a.Item2));
        }
        #endregion

        /// <summary>
        /// The static constructor copies resource strings once, on first use of any label.
        /// DatasetKind is labelled from Strings.Subtype and UnitName from
        /// Strings.SpatialReferenceDescription. The fields are public and writable, so an
        /// assignment changes the labels for all later output.
        /// </summary>
        internal static class MetadataLabels
        {
            public static string Name;
            public static string Category;
            public static string DatasetKind;
            public static string GeometryType;
            public static string Location;
            public static string DatasetName;
            public static string SpatialReferenceName;
            public static string UnitName;

            static MetadataLabels()
            {
                Name = Strings.Name;
                Category = Strings.Category;
                DatasetKind = Strings.Subtype;
                GeometryType = Strings.GeometryType;
                Location = Strings.Location;
                DatasetName = Strings.DatasetName;
                SpatialReferenceName = Strings.SpatialReferenceName;
                UnitName = Strings.SpatialReferenceDescription;
            }
        }
    }
}
