// Stand-in for the GIS host's SDK: options of the dialog a geoprocessing tool opens in.
using System;

namespace ArcGIS.Desktop.Core.Geoprocessing {
	[Flags]
	public enum GPToolDialogFlags {
		None = 0,
		AllowEnvironments = 1,
		AllowMapClosing = 2,
		AllowProgressor = 4,
		ShowMessageInMap = 8
	}
}
