// Stand-in for the GIS host's SDK: a progressor whose work can be cancelled.
using System.Threading;

namespace ArcGIS.Desktop.Framework.Threading.Tasks {
	public class CancelableProgressor : Progressor {
		private readonly CancellationToken _token;

		public CancelableProgressor(CancellationToken token = default) {
			_token = token;
		}

		public static CancelableProgressor None { get; } = new CancelableProgressor();

		public CancellationToken CancellationToken => _token;
	}
}
