// Stand-in for the GIS host's SDK: the host's handle on a ribbon control declared in an add-in's Config.daml: its id, caption and
// state, and the command that clicks it.
using System.Windows.Input;

namespace ArcGIS.Desktop.Framework {
	public interface IPlugInWrapper : ICommand {
		string ID { get; }

		string Caption { get; }

		bool Enabled { get; }

		bool Checked { get; }
	}
}
