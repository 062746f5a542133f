// Stand-in for the GIS host's SDK: an attachment of a row: its id (given when added to a row), name, content type and data, as given.
using System.IO;

namespace ArcGIS.Core.Data {
	public sealed class Attachment : System.IDisposable {
		private readonly long attachmentId;
		private readonly string name;
		private readonly string contentType;
		private readonly MemoryStream data;
		public Attachment(string name, string contentType, MemoryStream data) : this(-1, name, contentType, data) { }
		internal Attachment(long attachmentId, string name, string contentType, MemoryStream data) {
			this.attachmentId = attachmentId; this.name = name; this.contentType = contentType; this.data = data;
		}
		public long GetAttachmentID() => attachmentId;
		public string GetName() => name;
		public string GetContentType() => contentType;
		public MemoryStream GetData() => data;
		public long GetDataSize() => data?.Length ?? 0;
		public void Dispose() {
		}
	}
}
