// Stand-in for the GIS host's SDK: the schema of a feature class: its fields, shape type, shape field and spatial reference.
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;

namespace ArcGIS.Core.Data {
	public class FeatureClassDefinition : TableDefinition {
		public FeatureClassDefinition(string name, IEnumerable<Field> fields, GeometryType shapeType, SpatialReference spatialReference, string aliasName = null) : base(name, fields, aliasName) {
			ShapeType = shapeType;
			SpatialReference = spatialReference;
		}

		public GeometryType ShapeType { get; }

		public SpatialReference SpatialReference { get; }

		public GeometryType GetShapeType() => ShapeType;

		public SpatialReference GetSpatialReference() => SpatialReference;

		public string GetShapeField() => GetFields().FirstOrDefault(field => field.FieldType == FieldType.Geometry)?.Name;
	}
}
