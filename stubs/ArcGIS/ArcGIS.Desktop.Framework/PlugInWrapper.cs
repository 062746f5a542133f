// Stand-in for the GIS host's SDK: the wrapper the host keeps for a declared button, tool or gallery: the plug-in is created from its
// className on first use (its ID and caption set from the declaration); the state is read after the plug-in's OnUpdate, as the host
// does before drawing it; executing clicks it (a button's OnClick, a gallery's OnClick of the item passed, a tool becomes the current tool,
// a dynamic menu pops up and its item of the index passed is clicked).
using System;
using ArcGIS.Desktop.Framework.Contracts;

namespace ArcGIS.Desktop.Framework {
	internal sealed class PlugInWrapper : IPlugInWrapper {
		private readonly Func<PlugIn> _create;
		private readonly string _caption;
		private PlugIn _plugIn;

		internal PlugInWrapper(string id, string caption, Func<PlugIn> create) {
			ID = id;
			_caption = caption;
			_create = create;
		}

		// The plug-in, created on first use.
		internal PlugIn PlugIn {
			get {
				if (_plugIn == null) {
					_plugIn = _create();
					_plugIn.ID = ID;
					_plugIn.Caption ??= _caption;
				}
				return _plugIn;
			}
		}

		private PlugIn Updated {
			get {
				PlugIn.OnUpdate();
				return PlugIn;
			}
		}

		public string ID { get; }

		// The plug-in if it was created (null until first use).
		internal PlugIn Created => _plugIn;

		public string Caption => PlugIn.Caption;

		public bool Enabled => Updated.Enabled;

		public bool Checked => Updated.IsChecked;

		public event EventHandler CanExecuteChanged {
			add { }
			remove { }
		}

		public bool CanExecute(object parameter) => Enabled;

		public void Execute(object parameter) {
			switch (PlugIn) {
				case Button button:
					button.OnClick();
					break;
				case Gallery gallery when parameter is GalleryItem item:
					gallery.OnClick(item);
					break;
				case DynamicMenu menu when parameter is int index:
					menu.Popup();
					menu.Click(index);
					break;
				case ArcGIS.Desktop.Mapping.MapTool:
					FrameworkApplication.SetCurrentToolAsync(ID);
					break;
			}
		}
	}
}
