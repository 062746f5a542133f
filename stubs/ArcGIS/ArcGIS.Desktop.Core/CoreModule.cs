// Stand-in for the GIS host's SDK: the host's core module (found by its id "esri_core_module").
using ArcGIS.Desktop.Framework.Contracts;

namespace ArcGIS.Desktop.Core {
	public class CoreModule : Module {
	}
}
