// Stand-in for the GIS host's SDK: the host's web client: a plain HTTP GET of the address (throws where there is no network).
using System.Net.Http;
using System.Threading.Tasks;

namespace ArcGIS.Desktop.Core {
	public class EsriHttpClient {
		private static readonly HttpClient Client = new HttpClient();

		public async Task<EsriHttpResponseMessage> GetAsync(string url) {
			var response = await Client.GetAsync(url);
			response.EnsureSuccessStatusCode();
			return new EsriHttpResponseMessage(response.Content);
		}
	}
}
