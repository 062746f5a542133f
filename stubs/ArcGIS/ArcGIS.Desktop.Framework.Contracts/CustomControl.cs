// Stand-in for the GIS host's SDK: the base class of a custom ribbon control.
using System.Windows;

namespace ArcGIS.Desktop.Framework.Contracts {
	public abstract class CustomControl : PlugIn {
		protected virtual FrameworkElement OnCreateContent() => null;
	}
}
