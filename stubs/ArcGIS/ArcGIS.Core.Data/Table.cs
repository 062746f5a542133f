// Stand-in for the GIS host's SDK: a table: the rows put in are held; a search iterates those that pass the filter's object ids and a where
// clause that compares a field with a value (`<field> = <number>` or `<field> = '<text>'`; a clause of another form isn't evaluated).
using System.Collections.Generic;
using System.Linq;

namespace ArcGIS.Core.Data {
	public class Table : Dataset {
		private readonly TableDefinition _definition;
		private readonly List<Row> _rows = new List<Row>();
		private long _nextObjectID = 1;

		public Table(Datastore datastore, TableDefinition definition) : base(datastore) {
			_definition = definition;
		}

		internal IEnumerable<Row> Rows => _rows;

		public override string GetName() => _definition.GetName();

		public override TableDefinition GetDefinition() => _definition;

		// The definitions of the relationship classes added to its datastore whose origin or destination it is.
		public IReadOnlyList<RelationshipClassDefinition> GetRelationshipClassDefinitions() =>
			(Datastore?.Datasets ?? Enumerable.Empty<Dataset>()).OfType<RelationshipClass>().Select(relationshipClass => relationshipClass.GetDefinition())
				.Where(definition => string.Equals(definition.GetOriginClass(), GetName(), System.StringComparison.OrdinalIgnoreCase)
					|| string.Equals(definition.GetDestinationClass(), GetName(), System.StringComparison.OrdinalIgnoreCase)).ToList();

		// The stand-in joins no tables.
		public bool IsJoinedTable() => false;

		public Join GetJoin() => throw new System.InvalidOperationException("The table is not joined.");

		// The rows that pass the filter, ordered by the fields' values (each ascending or descending, in turn).
		public RowCursor Sort(TableSortDescription tableSortDescription) {
			IEnumerable<Row> rows = Filter(tableSortDescription.QueryFilter);
			IOrderedEnumerable<Row> sorted = null;
			foreach (var sort in tableSortDescription.SortDescriptions) {
				int index = _definition.FindField(sort.Field.Name);
				System.Func<Row, object> key = row => row[index];
				bool descending = sort.SortOrder == SortOrder.Descending;
				sorted = sorted == null
					? (descending ? rows.OrderByDescending(key) : rows.OrderBy(key))
					: (descending ? sorted.ThenByDescending(key) : sorted.ThenBy(key));
			}
			return new RowCursor((sorted ?? rows).ToList(), this);
		}

		protected virtual Row NewRow(object[] values) => new Row(this, values);

		private IEnumerable<Row> Filter(QueryFilter queryFilter) {
			IEnumerable<Row> rows = queryFilter == null || queryFilter.ObjectIDs == null || queryFilter.ObjectIDs.Count == 0 ? _rows : _rows.Where(row => queryFilter.ObjectIDs.Contains(row.GetObjectID()));
			rows = Where(rows, queryFilter?.WhereClause);
			return queryFilter is SpatialQueryFilter { FilterGeometry: { IsEmpty: false } filterGeometry } spatialFilter
				? rows.Where(row => row is Feature feature && feature.GetShape() is { IsEmpty: false } shape && Relates(shape, filterGeometry, spatialFilter.SpatialRelationship))
				: rows;
		}

		// The rows whose field equals the clause's value (a number compared as a number, a quoted text as text).
		private IEnumerable<Row> Where(IEnumerable<Row> rows, string whereClause) {
			var match = System.Text.RegularExpressions.Regex.Match(whereClause ?? string.Empty, @"^\s*(\w+)\s*=\s*(?:'((?:[^']|'')*)'|(-?\d+(?:\.\d+)?))\s*$");
			int index = match.Success ? _definition.FindField(match.Groups[1].Value) : -1;
			if (index < 0)
				return rows;
			if (match.Groups[2].Success) {
				string text = match.Groups[2].Value.Replace("''", "'");
				return rows.Where(row => string.Equals(System.Convert.ToString(row[index], System.Globalization.CultureInfo.InvariantCulture), text, System.StringComparison.Ordinal));
			}
			double number = double.Parse(match.Groups[3].Value, System.Globalization.CultureInfo.InvariantCulture);
			return rows.Where(row => row[index] is System.IConvertible value && !(value is string) && System.Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture) == number);
		}

		// A spatial filter's relation, through the geometry engine (Contains: the filter geometry contains the shape; Within: the filter
		// geometry lies within it); an undefined relation or a relation string isn't evaluated.
		private static bool Relates(ArcGIS.Core.Geometry.Geometry shape, ArcGIS.Core.Geometry.Geometry filter, SpatialRelationship relationship) {
			var engine = ArcGIS.Core.Geometry.GeometryEngine.Instance;
			switch (relationship) {
				case SpatialRelationship.Intersects:
				case SpatialRelationship.IndexIntersects: return !engine.Disjoint(shape, filter);
				case SpatialRelationship.EnvelopeIntersects: return !engine.Disjoint(shape.Extent, filter.Extent);
				case SpatialRelationship.Touches: return engine.Touches(shape, filter);
				case SpatialRelationship.Overlaps: return engine.Overlaps(shape, filter);
				case SpatialRelationship.Crosses: return engine.Crosses(shape, filter);
				case SpatialRelationship.Within: return engine.Within(filter, shape);
				case SpatialRelationship.Contains: return engine.Contains(filter, shape);
				default: return true;
			}
		}

		public RowCursor Search(QueryFilter queryFilter = null, bool useRecyclingCursor = true) => new RowCursor(Filter(queryFilter).ToList(), this);

		private long _nextAttachmentID = 1;

		internal long NextAttachmentID() => _nextAttachmentID++;

		// Attachments are enabled when set so (the stand-in adds them to rows whatever the flag says).
		public bool AttachmentsEnabled { get; set; }

		public bool IsAttachmentEnabled() => AttachmentsEnabled;

		// The row of that object id, else null.
		public Row GetRow(long objectID) => _rows.FirstOrDefault(row => row.GetObjectID() == objectID);

		public long GetCount(QueryFilter queryFilter = null) => Filter(queryFilter).Count();

		public Selection Select(QueryFilter queryFilter = null, SelectionType selectionType = SelectionType.ObjectID, SelectionOption selectionOption = SelectionOption.Normal) {
			var rows = Filter(queryFilter);
			if(selectionOption == SelectionOption.Empty)
				rows = Enumerable.Empty<Row>();
			else if(selectionOption == SelectionOption.OnlyOne)
				rows = rows.Take(1);
			return new Selection(this, rows.Select(row => row.GetObjectID()).ToList());
		}

		public RowBuffer CreateRowBuffer() => new RowBuffer(_definition);

		public InsertCursor CreateInsertCursor() => new InsertCursor(this);

		public Row CreateRow(RowBuffer rowBuffer) {
			var values = (object[])rowBuffer.Values.Clone();
			var oidIndex = _definition.GetFields().ToList().FindIndex(field => field.FieldType == FieldType.OID);
			if(oidIndex >= 0)
				values[oidIndex] = _nextObjectID++;
			var row = NewRow(values);
			_rows.Add(row);
			return row;
		}

		// A row read as it is (object id included), as from a plug-in datasource.
		internal void Load(object[] values) {
			_rows.Add(NewRow(values));
			var oidIndex = _definition.GetFields().ToList().FindIndex(field => field.FieldType == FieldType.OID);
			if(oidIndex >= 0 && values[oidIndex] is System.IConvertible oid)
				_nextObjectID = System.Math.Max(_nextObjectID, System.Convert.ToInt64(oid) + 1);
		}

		internal void Store(Row row) {
			if(!_rows.Contains(row))
				_rows.Add(row);
		}

		internal void Delete(Row row) => _rows.Remove(row);
	}
}
