/*
 * Sends a view description to the GeometryStreamReader base, feeds polygons to it and reads
 * polylines back. Callers set the state and the source first. TrySerialize sends the message and
 * reports success when ReadGeometry returns 0. ProvideExtraBytes then encodes one polygon per
 * call, and GetResult yields polylines until Deserialize gets null.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SoldeVik.TelroDor.Internal {
	internal sealed class ViewStateCodec : GeometryStreamReader {
		#region Private fields
		private const long Version = 1L;
		private ViewState m_state;
		private IEnumerator<Polygon2> m_enumerator = null;
		private bool isDisposed = false;
		#endregion

		#region Constructors
		public ViewStateCodec(ProgressCallbackOptional callback = null) :
			base((ValueKindCode)3, (FieldTypeCode)6, callback) {
		}
		#endregion

		#region Public methods and properties
		public void SetState(ViewState state) {
			this.m_state = state;
		}

		public void SetSource(IEnumerable<Polygon2> source) {
			if (this.m_enumerator != null) {
				m_enumerator.Dispose();
			}
			this.m_enumerator = source.GetEnumerator();
		}

		public bool TrySerialize() {
			bool acknowledgement;
			using (MemoryStream memoryStream = new MemoryStream()) {
				using (BinaryWriter primaryChunkWriter = new BinaryWriter(memoryStream)) {
					byte[] message = this.SerializeMessage();
					// Write(byte[]) adds no length prefix, so the bytes sent are exactly the
					// message.
					primaryChunkWriter.Write(message);
					acknowledgement = this.ReadGeometry(memoryStream.ToArray()) == 0;
				}
			}
			return acknowledgement;
		}

		public Polyline2 Deserialize() {
			byte[] ackByteArr = this.ReadAllBytes();
			if (ackByteArr == null) return null;
			using (MemoryStream memoryStream = new MemoryStream(ackByteArr)) {
				using (BinaryReader primaryChunkReader = new BinaryReader(memoryStream)) {
					return primaryChunkReader.ReadPolyline();
				}
			}
		}

		public IEnumerable<Polyline2> GetResult() {
			Polyline2 result;
			while ((result = this.Deserialize()) != null) {
				yield return result;
			}
		}
		#endregion

		#region Protected methods
		private byte[] SerializeMessage() {
			byte[] buffer;
			using (MemoryStream memoryStream = new MemoryStream()) {
				using (BinaryWriter primaryChunkWriter = new BinaryWriter(memoryStream)) {
					// Layout: the version as an 8-byte long, three origin doubles, the envelope's
					// XMin, YMin, XMax and YMax, then Code as a 4-byte int.
					primaryChunkWriter.Write(Version);
					primaryChunkWriter.Write(this.m_state.OriginX);
					primaryChunkWriter.Write(this.m_state.OriginY);
					primaryChunkWriter.Write(this.m_state.OriginZ);
					Envelope3 reference = this.m_state.Reference;
					primaryChunkWriter.Write(reference.XMin);
					primaryChunkWriter.Write(reference.YMin);
					primaryChunkWriter.Write(reference.XMax);
					primaryChunkWriter.Write(reference.YMax);
					primaryChunkWriter.Write(this.m_state.Code);
					buffer = memoryStream.ToArray();
				}
			}
			return buffer;
		}

		protected override byte[] ProvideExtraBytes() {
			// SetSource must come first. Returning null signals that no polygons remain.
			if (!this.m_enumerator.MoveNext()) {
				return null;
			}
			var polygon = m_enumerator.Current;
			using (MemoryStream memoryStream = new MemoryStream()) {
				using (BinaryWriter primaryChunkWriter = new BinaryWriter(memoryStream)) {
					var first = polygon.Points.FirstOrDefault();
					var last = polygon.Points.LastOrDefault();
					// A polygon counts as closed when its first and last points share X and Y.
					// Only these two coordinates are compared.
					var isClosed = first.X == last.X && first.Y == last.Y;
					// Each record is the closed flag as an int (1 or 0), then the point count,
					// then every point.
					primaryChunkWriter.Write(isClosed ? 1 : 0);
					primaryChunkWriter.Write(polygon.PointCount);
					foreach (var point in polygon.Points) {
						primaryChunkWriter.WritePart(point);
					}
					return memoryStream.ToArray();
				}
			}
		}

		public override void Dispose() {
			// Later calls return early, so the enumerator and the base are released only once.
			if (this.isDisposed) {
				return;
			}
			if (this.m_enumerator != null) {
				m_enumerator.Dispose();
			}
			this.isDisposed = true;
			base.Dispose();
		}
		#endregion
	}
}
