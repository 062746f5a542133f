// Stand-in for the GIS host's SDK: the progress of work on the host's queue: message, value and maximum, held.
namespace ArcGIS.Desktop.Framework.Threading.Tasks {
	public class Progressor {
		public string Message { get; set; }

		public string Status { get; set; }

		public uint Value { get; set; }

		public uint Max { get; set; }
	}
}
