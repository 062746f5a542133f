// Stand-in for the GIS host's SDK: the host's geoprocessing module.
using ArcGIS.Desktop.Framework.Contracts;

namespace ArcGIS.Desktop.GeoProcessing {
	public class GeoprocessingModule : Module {
	}
}
