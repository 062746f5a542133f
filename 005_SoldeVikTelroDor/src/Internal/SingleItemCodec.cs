using System.IO;

namespace SoldeVik.TelroDor.Internal {
	internal sealed class SingleItemCodec : GeometryStreamReader {
		#region Private fields
		private const long Version = 1L;
		#endregion

		#region Constructors
		public SingleItemCodec(ProgressCallbackOptional callback = null)
			: base(ValueKindCode.SingleItem, FieldTypeCode.SingleItem, callback) { }

		public Polygon2 Transcode(Polyline2 polyline) {
			Polygon2 result;
			using System.IO.MemoryStream memoryStream = new MemoryStream();
			using (System.IO.BinaryWriter binaryWriter = new BinaryWriter(memoryStream)) {
				long[] header = this.CreateHeader();
				WriteValues(binaryWriter, header);
				WritePolyline(binaryWriter, polyline);
				byte[] response = this.SendAndReceive(memoryStream.ToArray());
				result = response == null ? null : ReadPolygon(response);
			}
			return result;
		}
		#endregion

		#region Protected methods
		private long[] CreateHeader() {
			return new long[] { Version, 0L, 0L };
		}
		#endregion
	}
}
