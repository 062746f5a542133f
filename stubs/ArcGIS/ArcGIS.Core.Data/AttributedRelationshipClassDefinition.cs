// Stand-in for the GIS host's SDK: the definition of a relationship class whose relationships carry attributes of their own (a table
// between the two): what any relationship class definition holds.
namespace ArcGIS.Core.Data {
	public class AttributedRelationshipClassDefinition : RelationshipClassDefinition {
		public AttributedRelationshipClassDefinition(string name, string originClass = null, string destinationClass = null, string originKeyField = null,
			string originForeignKeyField = null) : base(name, originClass, destinationClass, originKeyField, originForeignKeyField) {
		}
	}
}
