// Stand-in for the GIS host's SDK: the source of a cancelable progressor shown in a progress dialog.
using System.Threading;

namespace ArcGIS.Desktop.Framework.Threading.Tasks {
	public class CancelableProgressorSource {
		private readonly CancellationTokenSource _cancellation = new CancellationTokenSource();

		public CancelableProgressorSource(ProgressDialog progressDialog = null) {
			ProgressDialog = progressDialog;
			Progressor = new CancelableProgressor(_cancellation.Token);
		}

		public ProgressDialog ProgressDialog { get; }

		public CancelableProgressor Progressor { get; }

		public void Cancel() => _cancellation.Cancel();
	}
}
