// Stand-in for the GIS host's SDK: a definition filter of a layer (held).
namespace ArcGIS.Core.CIM {
	public class CIMDefinitionFilter : CIMObject {
		public string Name { get; set; }

		public string DefinitionExpression { get; set; }
	}
}
