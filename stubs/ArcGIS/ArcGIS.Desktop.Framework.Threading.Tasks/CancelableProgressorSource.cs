// Stand-in for the GIS host's SDK: the source of a cancelable progressor shown in a progress dialog: its status, and the
// cancellation behind its progressor.
using System;
using System.Threading;

namespace ArcGIS.Desktop.Framework.Threading.Tasks {
	public class CancelableProgressorSource : IDisposable {
		public CancelableProgressorSource(ProgressDialog progressDialog = null) {
			ProgressDialog = progressDialog;
			Progressor = new CancelableProgressor(CancellationTokenSource.Token);
		}

		public ProgressDialog ProgressDialog { get; }

		public CancelableProgressor Progressor { get; }

		public CancellationTokenSource CancellationTokenSource { get; } = new CancellationTokenSource();

		public string Status {
			get => Progressor.Status;
			set => Progressor.Status = value;
		}

		public void Cancel() => CancellationTokenSource.Cancel();

		public void Dispose() => CancellationTokenSource.Dispose();
	}
}
