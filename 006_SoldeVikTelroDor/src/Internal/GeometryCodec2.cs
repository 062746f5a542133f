/*
 * Sends extent settings and geometries as byte payloads through the CipherContext2 base and reads
 * positioned points back. Callers set the settings and a geometry source first. SerializeSettings
 * submits the settings at once, while GetAdditionalData produces one geometry payload per call
 * until the source runs out. The source enumerator belongs to this object and is disposed when it
 * is replaced or when the object is disposed.
 */
namespace SoldeVik.TelroDor.Internal {
	internal sealed class GeometryCodec2 : CipherContext2 {
		private const long Version = 1L;

		private global::System.Collections.Generic.IEnumerator<NativeGeometry> geometries;

		private Envelope2 settings;

		private bool disposed;

		/// <summary>
		/// The optional notifier is passed to the base along with the fixed Channel.Default and
		/// ExportFormat.Geometry arguments.
		/// </summary>
		public GeometryCodec2(ProgressNotifier notifier = null)
			: base(Channel.Default, ExportFormat.Geometry, notifier) {
		}

		public void SetSettings(Envelope2 value) {
			settings = value;
		}

		public void SetSource(global::System.Collections.Generic.IEnumerable<NativeGeometry> source) {
			// Disposing the earlier enumerator before replacing it keeps only one source open at a
			// time. On the first call the field is null, so the dispose is skipped.
			global::System.Collections.Generic.IEnumerator<NativeGeometry> previous = geometries;
			if (previous != null) {
				EnumeratorDisposer.Dispose(previous);
			}
			geometries = GeometryEnumerableAccessor.GetEnumerator(source);
		}

		public void SerializeSettings() {
			using System.IO.MemoryStream memoryStream = SingletonHolder0882.rwd();
			using System.IO.BinaryWriter binaryWriter = fql.ycc(memoryStream);
			// The payload is a leading 1, the literal 8, then four settings values each converted
			// to 64-bit words, six longs in all.
			SingletonHolder1924.wxs(binaryWriter, 1L);
			SingletonHolder1924.wxs(binaryWriter, 8L);
			SingletonHolder1924.wxs(binaryWriter, SingletonHolder3382.spk(DescriptorKeyReader.GetXMin(settings)));
			SingletonHolder1924.wxs(binaryWriter, SingletonHolder3382.spk(FieldReader.GetYMin(settings)));
			SingletonHolder1924.wxs(binaryWriter, SingletonHolder3382.spk(FieldReaderA.GetXMax(settings)));
			SingletonHolder1924.wxs(binaryWriter, SingletonHolder3382.spk(FieldReaderB.GetYMax(settings)));
			int status = ftq.yim(this, SingletonHolder0912.rwj(memoryStream));
			// A status of zero or above means success. A negative status, for example -2, goes to
			// SubmitErrorFactory and is thrown.
			if (status >= 0) {
				return;
			}
			throw ChannelErrorFactory.Create(status);
		}

		public PositionedItem<Point>[] DeserializeParts(Point point) {
			byte[] request = SerializePoint(point);
			byte[] array = TransformBlock(request);
			// A null response is passed straight through, so callers must handle null as well as
			// the three-item array.
			if (array == null) {
				return null;
			}
			using System.IO.MemoryStream memoryStream = ByteUtil.ToStream(array);
			using System.IO.BinaryReader binaryReader = SingletonHolder4082.CreateReader(memoryStream);
			// The response must hold exactly three records, each a long position followed by a
			// point. Any bytes after the third record are ignored.
			PositionedItem<Point>[] items = new PositionedItem<Point>[3];
			for (int i = 0; i < items.Length; i++) {
				long position = SingletonHolder2774.ReadInt64(binaryReader);
				Point item = fsp.ygk(binaryReader);
				items[i] = SingletonHolder4844.Create(item, position);
			}
			return items;
		}

		private byte[] SerializePoint(Point point) {
			using System.IO.MemoryStream output = SingletonHolder0882.rwd();
			using System.IO.BinaryWriter binaryWriter = fql.ycc(output);
			// A leading zero precedes the point, whereas the geometry payloads below start with 1
			// for points.
			SingletonHolder1924.wxs(binaryWriter, 0L);
			EntryWriter.ygq(binaryWriter, point);
			return SingletonHolder0912.rwj(output);
		}

		protected override byte[] GetAdditionalData() {
			// Returning null once the source is exhausted ends the sequence of payloads.
			if (!EnumeratorMoveNext2.MoveNext(geometries)) {
				return null;
			}
			NativeGeometry geometry = GeometryEnumeratorCurrent.GetCurrent(geometries);
			using System.IO.MemoryStream memoryStream = SingletonHolder0882.rwd();
			using System.IO.BinaryWriter binaryWriter = fql.ycc(memoryStream);
			Point point = geometry as Point;
			// Points get two leading 1 values, point sets get one, and polygons and polylines get
			// none. A geometry of any other type writes nothing, but the stream's contents are
			// still returned instead of null.
			if (point != null) {
				SingletonHolder1924.wxs(binaryWriter, 1L);
				SingletonHolder1924.wxs(binaryWriter, 1L);
				EntryWriter.ygq(binaryWriter, point);
			} else {
				PointSet pointSet = geometry as PointSet;
				if (pointSet != null) {
					SingletonHolder1924.wxs(binaryWriter, 1L);
					PointSetWriter.Write(binaryWriter, pointSet);
				} else {
					PolygonShape polygon = geometry as PolygonShape;
					if (polygon != null) {
						fuv.ykw(binaryWriter, polygon);
					} else {
						PolylineGeometry polyline = geometry as PolylineGeometry;
						if (polyline != null) {
							PolylineWriter.Write(binaryWriter, polyline);
						}
					}
				}
			}
			return SingletonHolder0912.rwj(memoryStream);
		}

		public override void Dispose() {
			// The flag turns repeated Dispose calls into no-ops, so the enumerator and the base
			// are released only once.
			if (disposed) {
				return;
			}
			global::System.Collections.Generic.IEnumerator<NativeGeometry> enumerator = geometries;
			if (enumerator != null) {
				EnumeratorDisposer.Dispose(enumerator);
			}
			disposed = true;
			base.Dispose();
		}
	}
}
