// Stand-in for the GIS host's SDK: the base class of a dock pane: shown, hidden and activated through the host's dock pane manager.
using System.Threading.Tasks;
using System.Windows.Controls;
using ArcGIS.Desktop.Framework;

namespace ArcGIS.Desktop.Framework.Contracts {
	public abstract class DockPane {
		public bool IsVisible { get; set; }

		public string Caption { get; set; }

		public string TooltipHeading { get; set; }

		public DockPaneState DockState { get; set; } = DockPaneState.Hidden;

		public virtual OperationManager OperationManager => null;

		private Control _content;

		// Created when first read (the host reads it to show the pane), so showing and hiding touch no view.
		public Control Content => _content ??= OnCreateContent();

		public void Activate(bool focus = false) {
			IsVisible = true;
			DockState = DockPaneState.Group;
			OnShow(true);
			OnActivate(true);
		}

		public void Hide() {
			IsVisible = false;
			DockState = DockPaneState.Hidden;
			OnShow(false);
			OnHidden();
		}

		protected virtual Control OnCreateContent() => null;

		protected virtual void OnActivate(bool isActive) {
		}

		protected virtual void OnShow(bool isVisible) {
		}

		protected virtual void OnHidden() {
		}

		protected virtual void OnHelpRequested() {
		}

		protected virtual Task InitializeAsync() => Task.CompletedTask;

		protected virtual Task UninitializeAsync() => Task.CompletedTask;
	}
}
