// Stand-in for the GIS host's SDK: the base of a project's definitions (maps, layers, tables), known by their URI (held).
namespace ArcGIS.Core.CIM {
	public abstract class CIMDefinition : CIMObject {
		public string Name { get; set; }
		public string URI { get; set; }
	}
}
