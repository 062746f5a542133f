// Stand-in for the GIS host's SDK: an edit operation: the callbacks queued are run, in order, when it executes; a
// successful one leaves the current project with edits to save.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ArcGIS.Core.Data;

namespace ArcGIS.Desktop.Editing {
	public sealed class EditOperation {
		public interface IEditContext {
			void Invalidate(Dataset dataset);
		}

		private sealed class EditContext : IEditContext {
			public void Invalidate(Dataset dataset) {
			}
		}

		private readonly List<Action<IEditContext>> _callbacks = new List<Action<IEditContext>>();
		private bool _aborted;

		public string Name { get; set; }

		public string ProgressMessage { get; set; }

		public string ErrorMessage { get; set; }

		public string CancelMessage { get; set; }

		public bool ShowProgressor { get; set; }

		// Held; no message is shown here.
		public bool ShowModalMessageAfterFailure { get; set; } = true;

		public bool SelectNewFeatures { get; set; }

		public bool SelectModifiedFeatures { get; set; }

		public EditOperationType EditOperationType { get; set; }

		public bool IsEmpty => _callbacks.Count == 0;

		public bool IsSucceeded { get; private set; }

		public void Callback(Action<IEditContext> action, params Dataset[] datasetsToEdit) => _callbacks.Add(action);

		// On execution, the rows of the set's ids are deleted from the tables of its layers and standalone tables.
		public void Delete(ArcGIS.Desktop.Mapping.SelectionSet selectionSet) => _callbacks.Add(context => {
			foreach (var pair in selectionSet.Ids)
				if (pair.Key is ArcGIS.Desktop.Mapping.IDisplayTable displayTable && displayTable.GetTable() is Table table)
					foreach (var row in ArcGIS.Desktop.Mapping.SelectionSet.Rows(table, pair.Value)) row.Delete();
		});

		public void Abort(string errorMessage = null) {
			_aborted = true;
			ErrorMessage = errorMessage ?? ErrorMessage;
		}

		public bool Execute() {
			var context = new EditContext();
			try {
				foreach(var callback in _callbacks) {
					if(_aborted)
						break;
					callback(context);
				}
				IsSucceeded = !_aborted;
				if (IsSucceeded && _callbacks.Count > 0 && ArcGIS.Desktop.Core.Project.Current != null)
					ArcGIS.Desktop.Core.Project.Current.HasEdits = true;
			}
			catch(Exception ex) {
				ErrorMessage = ex.Message;
				IsSucceeded = false;
			}
			return IsSucceeded;
		}

		public Task<bool> ExecuteAsync() => Task.Run(Execute);
	}
}
