// Stand-in for the GIS host's SDK: the host's colour editor control: the colour it edits (held; the host's editor is not rebuilt).
using ArcGIS.Core.CIM;

namespace ArcGIS.Desktop.Internal.Mapping.Symbology {
	public class ColorEditorControl : System.Windows.Controls.UserControl {
		public CIMColor Color { get; set; }
	}
}
