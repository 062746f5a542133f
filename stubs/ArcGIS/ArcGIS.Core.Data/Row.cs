// Stand-in for the GIS host's SDK: a row of a table: its values, by field name or index, held and handed back; its original values
// are those it had when made or last stored; attachments added are held.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ArcGIS.Core.Data {
	public class Row : IDisposable {
		private readonly Table _table;
		private readonly object[] _values;
		private object[] _original;

		public Row(Table table, object[] values) {
			_table = table;
			_values = values;
			_original = (object[])values?.Clone();
		}

		public object GetOriginalValue(int index) => _original[index];

		public object this[int index] {
			get => _values[index];
			set => _values[index] = value;
		}

		public object this[string fieldName] {
			get => _values[FindField(fieldName)];
			set => _values[FindField(fieldName)] = value;
		}

		public int FindField(string fieldName) => _table.GetDefinition().FindField(fieldName);

		public IReadOnlyList<Field> GetFields() => _table.GetDefinition().GetFields();

		public Table GetTable() => _table;

		public long GetObjectID() {
			var index = GetFields().ToList().FindIndex(field => field.FieldType == FieldType.OID);
			return index < 0 ? -1 : Convert.ToInt64(_values[index]);
		}

		public void Store() {
			_table.Store(this);
			_original = (object[])_values.Clone();
		}

		public void Delete() => _table.Delete(this);

		private readonly List<Attachment> _attachments = new List<Attachment>();

		// The attachment is added with an id of its table's; that id is handed back.
		public long AddAttachment(Attachment attachment) {
			var added = new Attachment(_table.NextAttachmentID(), attachment.GetName(), attachment.GetContentType(), attachment.GetData());
			_attachments.Add(added);
			return added.GetAttachmentID();
		}

		// Its attachments (only those of the ids given, when given; without their data when asked).
		public IReadOnlyList<Attachment> GetAttachments(IEnumerable<long> attachmentIDs = null, bool omitAttachmentData = false) {
			var ids = attachmentIDs?.ToList();
			return _attachments.Where(attachment => ids == null || ids.Contains(attachment.GetAttachmentID()))
				.Select(attachment => omitAttachmentData ? new Attachment(attachment.GetAttachmentID(), attachment.GetName(), attachment.GetContentType(), null) : attachment)
				.ToList();
		}

		internal void RemoveAttachment(long attachmentID) => _attachments.RemoveAll(attachment => attachment.GetAttachmentID() == attachmentID);

		internal void ReplaceAttachment(long attachmentID, Attachment replacement) {
			int index = _attachments.FindIndex(attachment => attachment.GetAttachmentID() == attachmentID);
			if (index < 0) throw new InvalidOperationException($"The row has no attachment {attachmentID}.");
			_attachments[index] = new Attachment(attachmentID, replacement.GetName(), replacement.GetContentType(), replacement.GetData());
		}

		public void Dispose() {
		}
	}
}
