// Stand-in for the GIS host's SDK: a pane of the host's view area: its caption, the id it was created under and an instance
// number; activated by the host or the add-in; its content is made when first read (nothing is shown).
using System.Threading;
using System.Windows;

namespace ArcGIS.Desktop.Framework.Contracts {
	public class Pane {
		private static int _lastInstance;
		private FrameworkElement _content;

		public string Caption { get; set; }

		public string ContentID { get; internal set; }

		public uint InstanceID { get; } = (uint)Interlocked.Increment(ref _lastInstance);

		public virtual OperationManager OperationManager => null;

		public bool IsActive { get; private set; }

		public FrameworkElement Content => _content ??= OnCreateContent();

		public void Activate() {
			IsActive = true;
			OnActivate(true);
		}

		protected virtual void OnActivate(bool isActive) {
		}

		protected virtual FrameworkElement OnCreateContent() => null;
	}
}
