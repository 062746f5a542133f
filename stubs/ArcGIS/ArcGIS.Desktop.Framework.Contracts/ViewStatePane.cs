// Stand-in for the GIS host's SDK: a pane created from a view definition, which it keeps and hands back as its view state.
using ArcGIS.Core.CIM;

namespace ArcGIS.Desktop.Framework.Contracts {
	public abstract class ViewStatePane : Pane {
		protected CIMView _cimView;

		protected ViewStatePane(CIMView view) {
			_cimView = view;
		}

		public virtual CIMView ViewState => _cimView;
	}
}
