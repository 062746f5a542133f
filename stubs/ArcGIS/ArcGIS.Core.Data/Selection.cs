// Stand-in for the GIS host's SDK: a set of object ids selected in a table.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ArcGIS.Core.Data {
	public class Selection : IDisposable {
		private readonly Table _table;
		private readonly List<long> _objectIDs;

		public Selection(Table table, IEnumerable<long> objectIDs) {
			_table = table;
			_objectIDs = objectIDs.ToList();
		}

		public IReadOnlyList<long> GetObjectIDs() => _objectIDs;

		public int GetCount() => _objectIDs.Count;

		// The ids not selected yet join it.
		public void Add(IEnumerable<long> objectIDs) {
			foreach (long id in objectIDs)
				if (!_objectIDs.Contains(id)) _objectIDs.Add(id);
		}

		// A new selection of the same table: the ids of both, of both at once, of this one only, or of either one only.
		public Selection Combine(Selection other, SetOperation setOperation) => new Selection(_table, setOperation switch {
			SetOperation.Union => _objectIDs.Union(other._objectIDs),
			SetOperation.Intersection => _objectIDs.Intersect(other._objectIDs),
			SetOperation.Difference => _objectIDs.Except(other._objectIDs),
			SetOperation.SymmetricDifference => _objectIDs.Except(other._objectIDs).Concat(other._objectIDs.Except(_objectIDs)),
			_ => throw new ArgumentOutOfRangeException(nameof(setOperation))
		});

		public RowCursor Search(QueryFilter queryFilter = null, bool useRecyclingCursor = true) => new RowCursor(_table.Rows.Where(row => _objectIDs.Contains(row.GetObjectID())), _table);

		// The ids of this selection that the filter's ids keep (all of them without ids); Empty and OnlyOne as the table's Select.
		public Selection Select(QueryFilter queryFilter = null, SelectionOption selectionOption = SelectionOption.Normal) {
			IEnumerable<long> ids = queryFilter?.ObjectIDs == null || queryFilter.ObjectIDs.Count == 0 ? _objectIDs : _objectIDs.Where(queryFilter.ObjectIDs.Contains);
			if (selectionOption == SelectionOption.Empty) ids = Enumerable.Empty<long>();
			else if (selectionOption == SelectionOption.OnlyOne) ids = ids.Take(1);
			return new Selection(_table, ids);
		}

		public void Dispose() {
		}
	}
}
