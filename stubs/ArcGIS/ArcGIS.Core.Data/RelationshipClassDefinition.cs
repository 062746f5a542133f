// Stand-in for the GIS host's SDK: the definition of a relationship class between two tables.
namespace ArcGIS.Core.Data {
	public class RelationshipClassDefinition : Definition {
		public RelationshipClassDefinition(string name) : base(name) {
		}
	}
}
