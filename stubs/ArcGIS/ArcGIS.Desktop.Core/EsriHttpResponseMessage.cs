// Stand-in for the GIS host's SDK: the answer of the host's web client: its content.
using System.Net.Http;

namespace ArcGIS.Desktop.Core {
	public class EsriHttpResponseMessage {
		internal EsriHttpResponseMessage(HttpContent content) => Content = content;

		public HttpContent Content { get; }
	}
}
