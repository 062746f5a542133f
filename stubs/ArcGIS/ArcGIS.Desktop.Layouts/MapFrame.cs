// Stand-in for the GIS host's SDK: a layout's map frame. Exporting it would draw the map: the host's renderer is not rebuilt,
// so Export throws NotSupportedException.
using System;
using ArcGIS.Desktop.Mapping;

namespace ArcGIS.Desktop.Layouts {
	public class MapFrame : Element {
		public MapFrame(string name) : base(name) {
		}

		public void Export(ExportFormat exportFormat) =>
			throw new NotSupportedException("The stand-in draws no map: a map frame can't be exported to " + exportFormat?.OutputFileName + ".");
	}
}
