/*
 * Describes a feature dataset as a data source that can report its spatial reference, Z and M
 * support, shape type and shape field. It does this for a bare feature class or for a feature
 * layer in a map. The shape field is found in TableFields, which the base DataSource loads once
 * through LoadAllFields and then caches. For a class both field lists come from the class itself.
 * For a layer, TableFields comes from its feature class but Fields comes from the layer, so the
 * two lists may differ.
 */
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;
using FieldType = SoldeVik.TelroDor.Objects.Data.FieldType;

namespace SoldeVik.TelroDor.Internal
{
    public abstract class FeatureSource : DataSource
    {
        public abstract SpatialReference GetSpatialReference();
        public abstract bool GetHasZ();
        public abstract bool HasMeasures();
        public abstract GeometryType GetGeometryType();

        /// <summary>
        /// Calls GetSpatialReference on every read; the value is not cached.
        /// </summary>
        public SpatialReference SpatialReference => GetSpatialReference();

        /// <summary>
        /// Non-null only for the layer wrapper, while FeatureClassItem is non-null only for the
        /// class wrapper, so callers can tell the two kinds apart by which one is null.
        /// </summary>
        internal abstract FeatureLayer FeatureLayer { get; }
        internal abstract FeatureClass FeatureClassItem { get; }

        internal abstract FeatureClass GetFeatureClass();

        /// <summary>
        /// Returns the shape field of this Table or null.
        /// </summary>
        public IFieldDefinition FindGeometryField() => TableFields.FirstOrDefault(f => f.FieldType == FieldType.Geometry);
        /// <summary>
        /// Returns the shape field name of this Table or null.
        /// </summary>
        public string GetGeometryFieldName() => FindGeometryField()?.Name;
    }

    /// <summary>
    /// Wraper for FeatureClass.
    /// </summary>
    internal sealed class FeatureClassSource : FeatureSource
    {
        readonly FeatureClass _featureClass;

        internal FeatureClassSource(FeatureClass featureClass)
        {
            _featureClass = featureClass;
        }

        /// <summary>
        /// Both lists are read from the same class, so Fields and TableFields hold the same fields
        /// in the same order.
        /// </summary>
        protected override List<IFieldDefinition> LoadAllFields() => [.. _featureClass.GetFields().Select(f => f.ToFieldDefinition())];
        protected override List<IFieldDefinition> LoadFieldList() => [.. _featureClass.GetFields().Select(f => f.ToFieldDefinition())];

        public override string Name => _featureClass.GetName();
        public override string GetFullPath() => _featureClass.GetDatasetFilePath();

        public override List<Field> GetDatasetFields() => [.. _featureClass.GetDefinition().GetFields()];
        /// <summary>
        /// Each of these four members fetches the class definition again on every call.
        /// </summary>
        public override SpatialReference GetSpatialReference() => _featureClass.GetDefinition().GetSpatialReference();
        public override bool GetHasZ() => _featureClass.GetDefinition().HasZ();
        public override bool HasMeasures() => _featureClass.GetDefinition().HasM();
        public override GeometryType GetGeometryType() => _featureClass.GetDefinition().GetShapeType();

        internal override IDisplayTable DisplayTable => null;
        /// <summary>
        /// A FeatureClass is a Table, so the class itself is returned here and by GetTable.
        /// </summary>
        internal override Table Table
        {
            get
            {
                return _featureClass;
            }
        }

        internal override Table GetTable() => _featureClass;
        internal override FeatureLayer FeatureLayer { get => null; }
        internal override ArcGIS.Core.Data.FeatureClass FeatureClassItem { get => _featureClass; }
        internal override FeatureClass GetFeatureClass() => _featureClass;
    }

    /// <summary>
    /// Wraper for FeatureLayer.
    /// </summary>
    internal sealed class FeatureLayerSource : FeatureSource
    {
        readonly FeatureLayer _featureLayer;

        internal FeatureLayerSource(FeatureLayer featureLayer)
        {
            _featureLayer = featureLayer;
        }

        /// <summary>
        /// The complete field list comes from the layer's feature class, while the next line takes
        /// the layer's own field list, so indexes from FindField may not match positions in
        /// TableFields.
        /// </summary>
        protected override List<IFieldDefinition> LoadAllFields() => [.. GetFeatureClass().GetFields().Select(f => f.ToFieldDefinition())];
        protected override List<IFieldDefinition> LoadFieldList() => [.. _featureLayer.GetFields().Select(f => f.ToFieldDefinition())];

        public override string Name => _featureLayer.Name;
        public override string GetFullPath() => GetFeatureClass().GetDatasetFilePath();

        public override List<Field> GetDatasetFields() => [.. GetFeatureClass().GetDefinition().GetFields()];
        /// <summary>
        /// The spatial reference is read from the layer, while Z, M and shape type below come from
        /// the feature class definition.
        /// </summary>
        public override SpatialReference GetSpatialReference() => _featureLayer.GetSpatialReference();
        public override bool GetHasZ() => GetFeatureClass().GetDefinition().HasZ();
        public override bool HasMeasures() => GetFeatureClass().GetDefinition().HasM();
        public override GeometryType GetGeometryType() => GetFeatureClass().GetDefinition().GetShapeType();

        internal override IDisplayTable DisplayTable => _featureLayer;
        /// <summary>
        /// Table is null for a layer, but GetTable still returns its feature class, so code that
        /// needs the dataset should call GetTable.
        /// </summary>
        internal override Table Table => null;
        internal override Table GetTable() => _featureLayer.GetFeatureClass();
        internal override FeatureLayer FeatureLayer { get => _featureLayer; }
        internal override ArcGIS.Core.Data.FeatureClass FeatureClassItem { get => null; }
        internal override FeatureClass GetFeatureClass() => _featureLayer.GetFeatureClass();
    }
}
