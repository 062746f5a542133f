// Stand-in for the GIS host's SDK: an edit operation: the callbacks and edits (deletes, modifications, attachment changes) queued
// are run, in order, when it executes; a
// successful one leaves the current project with edits to save.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;

namespace ArcGIS.Desktop.Editing {
	public sealed class EditOperation {
		public interface IEditContext {
			void Invalidate(Dataset dataset);

			void Invalidate(Row row);
		}

		// Nothing is drawn, so there is nothing to redraw.
		private sealed class EditContext : IEditContext {
			public void Invalidate(Dataset dataset) {
			}

			public void Invalidate(Row row) {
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

		// On execution, the row is deleted from its table.
		public void Delete(Row row) => _callbacks.Add(context => row.Delete());

		// On execution, the field of the member's row of that object id takes the value, and the row is stored.
		public void Modify(ArcGIS.Desktop.Mapping.MapMember mapMember, long objectId, string fieldName, object value) => _callbacks.Add(context => {
			var row = RowOf(mapMember, objectId);
			row[fieldName] = value;
			row.Store();
		});

		// On execution, the inspector's changed attributes are written to the row it was loaded from, and the row is stored.
		public void Modify(ArcGIS.Desktop.Editing.Attributes.Inspector inspector) => _callbacks.Add(context => {
			var row = RowOf(inspector.MapMember, inspector.ObjectID);
			foreach (var attribute in inspector.Where(attribute => attribute.IsDirty))
				row[attribute.FieldName] = attribute.CurrentValue;
			row.Store();
		});

		// On execution, the file becomes an attachment of the member's row (its name; no content type is told).
		public void AddAttachment(ArcGIS.Desktop.Mapping.MapMember mapMember, long objectId, string filePath) =>
			_callbacks.Add(context => RowOf(mapMember, objectId).AddAttachment(FileAttachment(filePath, null)));

		// On execution, the attachment is removed from the member's row.
		public void RemoveAttachment(ArcGIS.Desktop.Mapping.MapMember mapMember, long objectId, long attachmentId) =>
			_callbacks.Add(context => RowOf(mapMember, objectId).RemoveAttachment(attachmentId));

		// On execution, the attachment's name and data become the file's (its content type is kept).
		public void UpdateAttachment(ArcGIS.Desktop.Mapping.MapMember mapMember, long objectId, long attachmentId, string filePath) => _callbacks.Add(context => {
			var row = RowOf(mapMember, objectId);
			var old = row.GetAttachments(new[] { attachmentId }, true).FirstOrDefault()
				?? throw new InvalidOperationException($"The row has no attachment {attachmentId}.");
			row.ReplaceAttachment(attachmentId, FileAttachment(filePath, old.GetContentType()));
		});

		// An attachment named as the file, holding its bytes.
		private static Attachment FileAttachment(string filePath, string contentType) =>
			new Attachment(System.IO.Path.GetFileName(filePath), contentType, new System.IO.MemoryStream(System.IO.File.ReadAllBytes(filePath)));

		private static Row RowOf(ArcGIS.Desktop.Mapping.MapMember mapMember, long objectId) =>
			((mapMember as ArcGIS.Desktop.Mapping.IDisplayTable)?.GetTable() ?? throw new InvalidOperationException("The member shows no table."))
				.GetRow(objectId) ?? throw new InvalidOperationException($"No row {objectId}.");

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
