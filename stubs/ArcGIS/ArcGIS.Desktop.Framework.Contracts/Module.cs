// Stand-in for the GIS host's SDK: the base class of an add-in's module.
namespace ArcGIS.Desktop.Framework.Contracts {
	public abstract class Module {
		protected virtual bool CanUnload() => true;
	}
}
