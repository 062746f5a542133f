// Stand-in for the GIS host's SDK: the definition of a map: the URIs of its layers and standalone tables, its named scales, the datum transformations set for it (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMMap : CIMDefinition {
		public string[] Layers { get; set; }
		public string[] StandaloneTables { get; set; }
		public CIMScale[] Scales { get; set; }
		public CIMDatumTransform[] DatumTransforms { get; set; }
	}
}
