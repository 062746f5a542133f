// Stand-in for the GIS host's SDK: the base class of an add-in's module.
using System;
using System.Threading.Tasks;

namespace ArcGIS.Desktop.Framework.Contracts {
	public abstract class Module {
		// Called by the host once, when it loads the module (FrameworkApplication.LoadAddIn).
		protected internal virtual bool Initialize() => true;

		protected virtual bool CanUnload() => true;

		protected virtual void Uninitialize() {
		}

		// Asked by the host for a command the module declares with no class of its own (FrameworkApplication.ExecuteCommand).
		protected internal virtual Func<Task> ExecuteCommand(string id) => null;
	}
}
