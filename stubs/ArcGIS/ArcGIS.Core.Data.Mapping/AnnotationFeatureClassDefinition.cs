// Stand-in for the GIS host's SDK: the schema of an annotation feature class (a polygon feature class's schema).
using System.Collections.Generic;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;

namespace ArcGIS.Core.Data.Mapping {
	public class AnnotationFeatureClassDefinition : FeatureClassDefinition {
		public AnnotationFeatureClassDefinition(string name, IEnumerable<Field> fields, SpatialReference spatialReference, string aliasName = null)
			: base(name, fields, GeometryType.Polygon, spatialReference, aliasName) {
		}
	}
}
