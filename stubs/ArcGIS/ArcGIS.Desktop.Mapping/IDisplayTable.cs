// Stand-in for the GIS host's SDK: a layer or table of a map that shows the rows of a table, editable or not.
using ArcGIS.Core.Data;

namespace ArcGIS.Desktop.Mapping {
	public interface IDisplayTable {
		Table GetTable();

		bool IsEditable { get; }

		void SetEditable(bool editable);
	}
}
