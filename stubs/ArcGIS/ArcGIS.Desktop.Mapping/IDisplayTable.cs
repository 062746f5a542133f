// Stand-in for the GIS host's SDK: a layer or table of a map that shows the rows of a table: editable or not, the rows selected
// in it, its field descriptions (its table's fields', until set); a search is its table's (time, range and floor filters aren't evaluated).
using System.Collections.Generic;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;

namespace ArcGIS.Desktop.Mapping {
	public interface IDisplayTable {
		Table GetTable();

		bool IsEditable { get; }

		bool IsSelectable { get; }

		void SetEditable(bool editable);

		RowCursor Search(QueryFilter queryFilter = null, TimeRange timeRange = null, RangeExtent rangeExtent = null, CIMFloorFilterSettings floorFilterSettings = null);

		Selection GetSelection();

		Selection Select(QueryFilter queryFilter = null, SelectionCombinationMethod method = SelectionCombinationMethod.New);

		IReadOnlyList<FieldDescription> GetFieldDescriptions();

		void SetFieldDescriptions(IEnumerable<FieldDescription> fieldDescriptions);

		// Each row's display field value as text (a layer's definition names the field; else the object id).
		IReadOnlyList<string> GetDisplayExpressions(IEnumerable<long> oids);
	}
}
