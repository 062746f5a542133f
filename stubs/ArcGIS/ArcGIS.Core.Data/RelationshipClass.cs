// Stand-in for the GIS host's SDK: a relationship class between two tables of a datastore (added to it like any dataset): its definition,
// and the rows related to given rows: a destination row is related to an origin row when its origin foreign key field holds the origin
// row's key field value (both tables opened by name from the datastore).
using System.Collections.Generic;
using System.Linq;

namespace ArcGIS.Core.Data {
	public class RelationshipClass : Dataset {
		private readonly RelationshipClassDefinition _definition;

		public RelationshipClass(Datastore datastore, RelationshipClassDefinition definition) : base(datastore) {
			_definition = definition;
		}

		public override string GetName() => _definition.GetName();

		public override RelationshipClassDefinition GetDefinition() => _definition;

		// The destination rows related to these origin rows.
		public IReadOnlyList<Row> GetRowsRelatedToOriginRows(IEnumerable<long> originObjectIDs) =>
			Related(_definition.GetOriginClass(), _definition.GetOriginKeyField(), _definition.GetDestinationClass(), _definition.GetOriginForeignKeyField(), originObjectIDs);

		// The origin rows related to these destination rows.
		public IReadOnlyList<Row> GetRowsRelatedToDestinationRows(IEnumerable<long> destinationObjectIDs) =>
			Related(_definition.GetDestinationClass(), _definition.GetOriginForeignKeyField(), _definition.GetOriginClass(), _definition.GetOriginKeyField(), destinationObjectIDs);

		private IReadOnlyList<Row> Related(string fromTable, string fromField, string toTable, string toField, IEnumerable<long> objectIDs) {
			var from = Datastore.OpenDataset<Table>(fromTable);
			var to = Datastore.OpenDataset<Table>(toTable);
			var keys = objectIDs.Select(from.GetRow).Where(row => row != null).Select(row => row[fromField]).Where(key => key != null).ToList();
			using var cursor = to.Search();
			var related = new List<Row>();
			while (cursor.MoveNext())
				if (cursor.Current[toField] is object value && keys.Any(key => Equals(System.Convert.ToString(key), System.Convert.ToString(value))))
					related.Add(cursor.Current);
			return related;
		}
	}
}
