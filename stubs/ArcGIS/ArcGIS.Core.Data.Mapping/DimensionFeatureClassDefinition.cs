// Stand-in for the GIS host's SDK: the schema of a dimension feature class (a polyline feature class's schema).
using System.Collections.Generic;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;

namespace ArcGIS.Core.Data.Mapping {
	public class DimensionFeatureClassDefinition : FeatureClassDefinition {
		public DimensionFeatureClassDefinition(string name, IEnumerable<Field> fields, SpatialReference spatialReference, string aliasName = null)
			: base(name, fields, GeometryType.Polyline, spatialReference, aliasName) {
		}
	}
}
