// Stand-in for the GIS host's SDK: the host's progress dialog: its text and steps are held; nothing is shown.
using System;

namespace ArcGIS.Desktop.Framework.Threading.Tasks {
	public class ProgressDialog : IDisposable {
		public ProgressDialog(string message, string cancelMessage, uint maxSteps, bool delayedShow = false) {
			Message = message;
			CancelMessage = cancelMessage;
			MaxSteps = maxSteps;
		}

		public ProgressDialog(string message, string cancelMessage, bool delayedShow = false) : this(message, cancelMessage, 0, delayedShow) {
		}

		public string Message { get; }

		public string CancelMessage { get; }

		public uint MaxSteps { get; }

		public bool IsVisible { get; private set; }

		public void Show() => IsVisible = true;

		public void Hide() => IsVisible = false;

		public void Dispose() => Hide();
	}
}
