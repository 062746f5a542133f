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

        internal abstract FeatureLayer FeatureLayer { get; }
        internal abstract FeatureClass FeatureClassItem { get; }

        internal abstract FeatureClass GetFeatureClass();

        /// <summary>
        /// Returns the shape field of this Table or null.
        /// </summary>
        public IFieldDefinition FindGeometryField() => TableFields.FirstOrDefault(f => f.Type == FieldType.Geometry);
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

        protected override List<IFieldDefinition> LoadAllFields() => _featureClass.GetFields();
        protected override List<IFieldDefinition> LoadFieldList() => _featureClass.GetFields();

        public override string Name => _featureClass.GetName();
        public override string GetFullPath() => _featureClass.GetFullPath();

        public override List<Field> GetDatasetFields() => [.. _featureClass.GetDefinition().GetFields()];
        public override SpatialReference GetSpatialReference() => _featureClass.GetDefinition().GetSpatialReference();
        public override bool GetHasZ() => _featureClass.GetDefinition().HasZ();
        public override bool HasMeasures() => _featureClass.GetDefinition().HasM();
        public override GeometryType GetGeometryType() => _featureClass.GetDefinition().GetShapeType();

        internal override IDisplayTable DisplayTable => null;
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

        protected override List<IFieldDefinition> LoadAllFields() => _featureLayer.GetMapTableFields();
        protected override List<IFieldDefinition> LoadFieldList() => _featureLayer.GetFields();

        public override string Name => _featureLayer.Name;
        public override string GetFullPath() => GetFeatureClass().GetFullPath();

        public override List<Field> GetDatasetFields() => [.. _featureLayer.GetDatasetFields()];
        public override SpatialReference GetSpatialReference() => _featureLayer.GetSpatialReference();
        public override bool GetHasZ() => GetFeatureClass().HasZ();
        public override bool HasMeasures() => GetFeatureClass().HasM();
        public override GeometryType GetGeometryType() => _featureLayer.GetFeatureClass().GetShapeType();

        internal override IDisplayTable DisplayTable => _featureLayer;
        internal override Table Table => null;
        internal override Table GetTable() => _featureLayer.GetSourceFeatureClass();
        internal override FeatureLayer FeatureLayer { get => _featureLayer; }
        internal override ArcGIS.Core.Data.FeatureClass FeatureClassItem { get => null; }
        internal override FeatureClass GetFeatureClass() => _featureLayer.GetSourceFeatureClass();
    }
}
