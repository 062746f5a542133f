// Stand-in for the GIS host's SDK: options of a geoprocessing tool run.
using System;

namespace ArcGIS.Desktop.Core.Geoprocessing {
	[Flags]
	public enum GPExecuteToolFlags {
		None = 0,
		AddOutputsToMap = 1,
		AddToHistory = 2,
		RefreshProjectItems = 4,
		GPThread = 8,
		InheritGPOptions = 16,
		Default = AddOutputsToMap | AddToHistory | RefreshProjectItems
	}
}
