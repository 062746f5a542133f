// Stand-in for the GIS host's SDK: a project's display settings: the language set for it (none unless set).
using System.Globalization;

namespace ArcGIS.Desktop.Core {
	public class ProjectDisplaySettings {
		public CultureInfo Language { get; set; }
	}
}
