// Stand-in for the GIS host's SDK: the base class of a ribbon control (caption, tooltip, images, state), set by the add-in and handed back.
using System.Windows.Input;
using System.Windows.Media;

namespace ArcGIS.Desktop.Framework.Contracts {
	public abstract class PlugIn {
		public string ID { get; set; }

		public string Caption { get; set; }

		public string Tooltip { get; set; }

		public string TooltipHeading { get; set; }

		public bool Enabled { get; set; } = true;

		public bool IsChecked { get; set; }

		public ImageSource SmallIcon { get; set; }

		public ImageSource Icon { get; set; }

		public ICommand Command { get; set; }

		protected internal virtual void OnUpdate() {
		}
	}
}
