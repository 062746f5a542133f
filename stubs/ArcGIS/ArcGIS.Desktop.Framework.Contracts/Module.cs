// Stand-in for the GIS host's SDK: the base class of an add-in's module.
using System;
using System.Threading.Tasks;

namespace ArcGIS.Desktop.Framework.Contracts {
	public abstract class Module {
		protected virtual bool CanUnload() => true;

		protected virtual void Uninitialize() {
		}

		protected virtual Func<Task> ExecuteCommand(string id) => null;
	}
}
