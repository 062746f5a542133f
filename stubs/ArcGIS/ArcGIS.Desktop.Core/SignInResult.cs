// Stand-in for the GIS host's SDK: the outcome of signing in to a portal: whether it succeeded and the message.
namespace ArcGIS.Desktop.Core {
	public struct SignInResult {
		public bool success;
		public string message;
	}
}
