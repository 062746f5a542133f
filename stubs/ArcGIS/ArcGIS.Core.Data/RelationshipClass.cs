// Stand-in for the GIS host's SDK: a relationship class between two tables of a datastore (added to it like any dataset): its definition.
namespace ArcGIS.Core.Data {
	public class RelationshipClass : Dataset {
		private readonly RelationshipClassDefinition _definition;

		public RelationshipClass(Datastore datastore, RelationshipClassDefinition definition) : base(datastore) {
			_definition = definition;
		}

		public override string GetName() => _definition.GetName();

		public override RelationshipClassDefinition GetDefinition() => _definition;
	}
}
