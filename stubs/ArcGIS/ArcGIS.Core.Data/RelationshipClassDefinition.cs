// Stand-in for the GIS host's SDK: the definition of a relationship class between two tables: the names of its origin and
// destination tables, the origin's key field and the destination's field that holds it (the origin foreign key), and whether it is composite, as given.
namespace ArcGIS.Core.Data {
	public class RelationshipClassDefinition : Definition {
		private readonly string _originClass;
		private readonly string _destinationClass;
		private readonly string _originKeyField;
		private readonly string _originForeignKeyField;
		private readonly bool _composite;

		public RelationshipClassDefinition(string name, string originClass = null, string destinationClass = null, string originKeyField = null,
			string originForeignKeyField = null, bool composite = false) : base(name) {
			_originClass = originClass;
			_destinationClass = destinationClass;
			_originKeyField = originKeyField;
			_originForeignKeyField = originForeignKeyField;
			_composite = composite;
		}

		public string GetOriginClass() => _originClass;

		public string GetDestinationClass() => _destinationClass;

		public string GetOriginKeyField() => _originKeyField;

		public string GetOriginForeignKeyField() => _originForeignKeyField;

		public bool IsCompositeRelationship() => _composite;
	}
}
