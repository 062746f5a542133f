// Stand-in for the GIS host's SDK: the base class of a table of a plug-in datasource.
using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace ArcGIS.Core.Data.PluginDatastore {
	public abstract class PluginTableTemplate {
		public abstract string GetName();
		public abstract IReadOnlyList<PluginField> GetFields();
		public virtual Envelope GetExtent() => null;
		public virtual GeometryType GetShapeType() => GeometryType.Unknown;
		public abstract PluginCursorTemplate Search(QueryFilter queryFilter);
		public abstract PluginCursorTemplate Search(SpatialQueryFilter spatialQueryFilter);
	}
}
