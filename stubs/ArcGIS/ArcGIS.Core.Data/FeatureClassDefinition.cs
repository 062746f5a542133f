// Stand-in for the GIS host's SDK: the schema of a feature class: its fields, shape type, shape field, spatial reference and z/m awareness.
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;

namespace ArcGIS.Core.Data {
	public class FeatureClassDefinition : TableDefinition {
		public override DatasetType GetDatasetType() => DatasetType.FeatureClass;

		private readonly bool _hasZ, _hasM;

		public FeatureClassDefinition(string name, IEnumerable<Field> fields, GeometryType shapeType, SpatialReference spatialReference, string aliasName = null, bool hasZ = false, bool hasM = false) : base(name, fields, aliasName) {
			ShapeType = shapeType;
			SpatialReference = spatialReference;
			_hasZ = hasZ;
			_hasM = hasM;
		}

		// The feature class made on it (the first one), whose features' extent it hands on.
		internal FeatureClass FeatureClass { get; set; }

		public Envelope GetExtent() => FeatureClass?.GetExtent() ?? EnvelopeBuilderEx.CreateEnvelope(SpatialReference);

		public bool HasZ() => _hasZ;

		public bool HasM() => _hasM;

		public GeometryType ShapeType { get; }

		public SpatialReference SpatialReference { get; }

		public GeometryType GetShapeType() => ShapeType;

		// The field the geodatabase keeps each shape's length (area) in: its Shape_Length (Shape_Area) field when it has one, else "".
		public string GetLengthField() => GetFields().FirstOrDefault(field => string.Equals(field.Name, "Shape_Length", System.StringComparison.OrdinalIgnoreCase))?.Name ?? string.Empty;

		public string GetAreaField() => GetFields().FirstOrDefault(field => string.Equals(field.Name, "Shape_Area", System.StringComparison.OrdinalIgnoreCase))?.Name ?? string.Empty;

		public SpatialReference GetSpatialReference() => SpatialReference;

		public string GetShapeField() => GetFields().FirstOrDefault(field => field.FieldType == FieldType.Geometry)?.Name;
	}
}
