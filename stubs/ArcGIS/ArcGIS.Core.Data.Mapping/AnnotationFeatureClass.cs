// Stand-in for the GIS host's SDK: a feature class of annotation (text) features; its rows are held like any feature class's.
using ArcGIS.Core.Data;

namespace ArcGIS.Core.Data.Mapping {
	public class AnnotationFeatureClass : FeatureClass {
		public AnnotationFeatureClass(Datastore datastore, AnnotationFeatureClassDefinition definition) : base(datastore, definition) {
		}
	}
}
