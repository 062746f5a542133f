// Stand-in for the GIS host's SDK: a row of a feature class, with its shape.
using System.Linq;

namespace ArcGIS.Core.Data {
	public class Feature : Row {
		public Feature(FeatureClass featureClass, object[] values) : base(featureClass, values) {
		}

		private int ShapeIndex => GetFields().ToList().FindIndex(f => f.FieldType == FieldType.Geometry);

		public ArcGIS.Core.Geometry.Geometry GetShape() => ShapeIndex < 0 ? null : this[ShapeIndex] as ArcGIS.Core.Geometry.Geometry;

		public void SetShape(ArcGIS.Core.Geometry.Geometry shape) => this[ShapeIndex] = shape;
	}
}
