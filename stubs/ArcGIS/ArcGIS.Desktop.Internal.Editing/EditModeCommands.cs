// Stand-in for the GIS host's SDK: the host's commands that switch its editing mode. The stand-in has no editing modes:
// each command completes and changes nothing.
using System.Threading.Tasks;

namespace ArcGIS.Desktop.Internal.Editing {
	public static class EditModeCommands {
		public static Task ActivateExtendedAsync() => Task.CompletedTask;

		public static Task ActivateStandardAsync() => Task.CompletedTask;
	}
}
