// Stand-in for the GIS host's SDK: an operation of an undo/redo stack: its name and category, and what doing, undoing and
// redoing it do (nothing unless overridden; redoing does it again).
using System.Threading.Tasks;

namespace ArcGIS.Desktop.Framework.Contracts {
	public abstract class Operation {
		public abstract string Name { get; }

		public virtual string Category => null;

		protected internal virtual Task DoAsync() => Task.CompletedTask;

		protected internal virtual Task UndoAsync() => Task.CompletedTask;

		protected internal virtual Task RedoAsync() => DoAsync();
	}
}
