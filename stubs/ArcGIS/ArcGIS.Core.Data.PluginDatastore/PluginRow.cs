// Stand-in for the GIS host's SDK: one row of a plug-in table, its values in the order of the table's fields.
using System.Collections.Generic;
using System.Linq;

namespace ArcGIS.Core.Data.PluginDatastore {
	public class PluginRow {
		public PluginRow() { }
		public PluginRow(IEnumerable<object> values) { Values = values.ToList(); }
		public IList<object> Values { get; set; } = new List<object>();
	}
}
