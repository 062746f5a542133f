// Stand-in for the GIS host's SDK: what a drag or drop carries: the data, the data object it came in (one is made over the data when
// none was given, on first read) and its items, the effects the handler allows, whether it was handled.
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace ArcGIS.Desktop.Framework.DragDrop {
	public class DropInfo {
		private IDataObject _dataObject;

		public DropInfo(object data) {
			Data = data;
		}

		public DropInfo(IDataObject dataObject, IEnumerable<DropDataItem> items, object data = null) {
			_dataObject = dataObject;
			Items = items?.ToList() ?? new List<DropDataItem>();
			Data = data;
		}

		public object Data { get; }

		public IDataObject DataObject => _dataObject ??= new DataObject(Data ?? string.Empty);

		public IReadOnlyList<DropDataItem> Items { get; } = new List<DropDataItem>();

		public DragDropEffects Effects { get; set; }

		public bool Handled { get; set; }
	}
}
