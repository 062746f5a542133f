// Stand-in for the GIS host's SDK: what a layer and a standalone table share as display tables: the object ids selected in them
// (combined with a new selection as asked), searches handed to their table, field descriptions from their table's fields.
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;

namespace ArcGIS.Desktop.Mapping {
	internal sealed class DisplayTableRows {
		private readonly Table _table;
		private List<long> _selected = new List<long>();

		public DisplayTableRows(Table table) {
			_table = table;
		}

		public int SelectionCount => _selected.Count;

		public RowCursor Search(QueryFilter queryFilter) => _table.Search(queryFilter);

		public Selection GetSelection() => new Selection(_table, _selected);

		public Selection Select(QueryFilter queryFilter, SelectionCombinationMethod method) {
			var found = _table.Select(queryFilter).GetObjectIDs();
			_selected = method switch {
				SelectionCombinationMethod.Add => _selected.Union(found).ToList(),
				SelectionCombinationMethod.Subtract => _selected.Except(found).ToList(),
				SelectionCombinationMethod.And => _selected.Intersect(found).ToList(),
				SelectionCombinationMethod.XOR => _selected.Except(found).Concat(found.Except(_selected)).ToList(),
				_ => found.ToList()
			};
			return GetSelection();
		}

		public void SetSelection(Selection selection) => _selected = selection == null ? new List<long>() : selection.GetObjectIDs().ToList();

		private List<FieldDescription> _fieldDescriptions;

		// The descriptions set, else one per field of its table.
		public IReadOnlyList<FieldDescription> GetFieldDescriptions() => _fieldDescriptions?.ToList() ??
			(_table == null ? new List<FieldDescription>() : _table.GetDefinition().GetFields().Select(field => new FieldDescription(field)).ToList());

		public void SetFieldDescriptions(IEnumerable<FieldDescription> fieldDescriptions) => _fieldDescriptions = fieldDescriptions.ToList();

		// Each row's display field value as text (the object id where no display field is named or the row has none).
		public IReadOnlyList<string> GetDisplayExpressions(IEnumerable<long> oids, string displayField) => oids.Select(oid => {
			var row = _table?.GetRow(oid);
			int index = row == null || string.IsNullOrEmpty(displayField) ? -1 : row.FindField(displayField);
			return index >= 0 ? System.Convert.ToString(row[index], System.Globalization.CultureInfo.InvariantCulture) ?? string.Empty
				: oid.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}).ToList();
	}
}
