/*
 * Converts one polyline into a polygon in a single round trip. Transcode writes a three-value
 * header and the polyline, then passes the bytes to ProcessBytes. A reply is parsed with
 * Polygon2.FromBytes, and a null reply gives null.
 */
using System.IO;

namespace SoldeVik.TelroDor.Internal {
	internal sealed class SingleItemCodec : GeometryStreamReader {
		#region Private fields
		private const long Version = 1L;
		#endregion

		#region Constructors
		public SingleItemCodec(ProgressCallbackOptional callback = null)
			: base((ValueKindCode)2, (FieldTypeCode)5, callback) { }

		public Polygon2 Transcode(Polyline2 polyline) {
			Polygon2 result;
			using System.IO.MemoryStream memoryStream = new MemoryStream();
			using (System.IO.BinaryWriter binaryWriter = new BinaryWriter(memoryStream)) {
				long[] header = this.CreateHeader();
				binaryWriter.WriteInt64Array(header);
				binaryWriter.WritePolyline(polyline);
				byte[] response = this.ProcessBytes(memoryStream.ToArray());
				result = response == null ? null : Polygon2.FromBytes(response);
			}
			return result;
		}
		#endregion

		#region Protected methods
		private long[] CreateHeader() {
			// Only the version is set; the other two slots stay 0.
			return new long[] { Version, 0L, 0L };
		}
		#endregion
	}
}
