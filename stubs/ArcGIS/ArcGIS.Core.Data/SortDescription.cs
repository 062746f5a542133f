// Stand-in for the GIS host's SDK: a field rows are sorted by, and the order (ascending unless set).
namespace ArcGIS.Core.Data {
	public class SortDescription {
		public SortDescription(Field field) {
			Field = field;
		}

		public Field Field { get; }

		public SortOrder SortOrder { get; set; } = SortOrder.Ascending;
	}
}
