// Stand-in for the GIS host's SDK: the definition of a relationship class between two tables: the names of its origin and
// destination tables, as given.
namespace ArcGIS.Core.Data {
	public class RelationshipClassDefinition : Definition {
		private readonly string _originClass;
		private readonly string _destinationClass;

		public RelationshipClassDefinition(string name, string originClass = null, string destinationClass = null) : base(name) {
			_originClass = originClass;
			_destinationClass = destinationClass;
		}

		public string GetOriginClass() => _originClass;

		public string GetDestinationClass() => _destinationClass;
	}
}
