/*
 * Sends a header to the GeometryStreamReader base, supplies points to it, and reads polylines
 * back. Callers set the flags, the mask and the source before TrySerialize. ProvideExtraBytes then
 * hands over one point per call, and GetResult yields polylines until Deserialize gets null.
 */
using System.Collections.Generic;
using System.IO;

namespace SoldeVik.TelroDor.Internal {
	internal sealed class MaskCodec : GeometryStreamReader {
		private const long Version = 1L;
		private FlagState m_flags;
		private IEnumerator<MapPoint2> m_enumerator = null;
		private long m_mask = 0;
		private bool m_wasDisposed = false;

		public MaskCodec(ProgressCallbackOptional callback = null) : base((ValueKindCode)6, (FieldTypeCode)10, callback) { }

		public void SetFlags(FlagState flags) {
			this.m_flags = flags;
		}

		public void SetMask(long mask) {
			this.m_mask = mask;
		}

		public void SetSource(IEnumerable<MapPoint2> source) {
			// Any earlier enumerator is released before it is replaced.
			m_enumerator?.Dispose();
			this.m_enumerator = source.GetEnumerator();
		}

		public bool TrySerialize() {
			using var memoryStream = new MemoryStream();
			using var writer = new BinaryWriter(memoryStream);
			long[] header = this.CreateHeader();
			writer.WriteInt64Array(header);
			// Success means ReadGeometry returned 0.
			return (this.ReadGeometry(memoryStream.ToArray()) == 0);
		}

		public Polyline2 Deserialize() {
			byte[] buffer = this.ReadAllBytes();
			if (buffer == null) {
				return null;
			}
			using var memoryStream = new MemoryStream(buffer);
			using var reader = new BinaryReader(memoryStream);
			return new Polyline2(reader.ReadRings());
		}

		public IEnumerable<Polyline2> GetResult() {
			Polyline2 result;
			while ((result = this.Deserialize()) != null) {
				yield return result;
			}
		}

		private long[] CreateHeader() {
			long[] header = new long[] { Version, this.m_mask, 128L };
			// SetFlags must come first. Slot 2 starts at 128 and becomes 384 when the switch is
			// on.
			header[2] |= this.m_flags.IsEnabled ? 256L : 0L;
			return header;
		}

		protected override byte[] ProvideExtraBytes() {
			// SetSource must come first. A default (null) result marks the end of the points.
			if (!this.m_enumerator.MoveNext()) {
				return default;
			}
			return this.m_enumerator.Current.ToBytes();
		}

		public override void Dispose() {
			// Later calls return early, so the enumerator and the base are disposed only once.
			if (this.m_wasDisposed) {
				return;
			}
			if (this.m_enumerator != null) {
				m_enumerator.Dispose();
			}
			this.m_wasDisposed = true;
			base.Dispose();
		}
	}
}
