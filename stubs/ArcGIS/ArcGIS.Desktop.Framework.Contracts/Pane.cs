// Stand-in for the GIS host's SDK: a pane of the host's view area: activated by the host or the add-in; nothing is shown.
namespace ArcGIS.Desktop.Framework.Contracts {
	public class Pane {
		public virtual OperationManager OperationManager => null;

		public bool IsActive { get; private set; }

		public void Activate() {
			IsActive = true;
			OnActivate(true);
		}

		protected virtual void OnActivate(bool isActive) {
		}
	}
}
