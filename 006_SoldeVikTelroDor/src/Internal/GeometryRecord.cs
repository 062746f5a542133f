/*
 * Holds one map geometry and converts it to and from flat binary records of coordinate pairs. The
 * readers rebuild the held geometry from a stream: a single point from a header, a multipoint or
 * polyline from a counted run of pairs, or a series of counted runs driven by a footer. The
 * writers flatten the held geometry back into x, y doubles with no counts or type tags, so a
 * reader must learn the count and kind from elsewhere. Every read replaces the held geometry
 * rather than adding to it.
 */
namespace SoldeVik.TelroDor.Internal {
	internal sealed class GeometryRecord : ISerializable, IFlagSerializable {
		private NativeGeometry geometry;

		public NativeGeometry Geometry {
			get {
				return geometry;
			}

			private set {
				geometry = value;
			}
		}

		/// <summary>
		/// Stores the value through GeometryRecordSetter. The parameterless constructor leaves the
		/// geometry null until one of the read methods runs.
		/// </summary>
		public GeometryRecord(NativeGeometry value) {
			Geometry = value;
		}

		public GeometryRecord() {
		}

		public void Deserialize(System.IO.BinaryReader reader, int count) {
			int pointCount = SingletonHolder2714.GetPointCount(count);
			// C# evaluates arguments left to right, so the first of each pair of reads becomes the
			// first coordinate passed to CreatePoint. The number of points comes from
			// SingletonHolder2714 applied to count, not from count itself.
			PolylineGeometry polyline = PolylineBuilder.Build(System.Linq.Enumerable.ToArray<Point>(System.Linq.Enumerable.ToArray<Point>(System.Linq.Enumerable.Select<int, Point>(SingletonHolder4112.Range(0, pointCount), new System.Func<int, Point>(i => SingletonHolder2014.CreatePoint(SingletonHolder2744.ReadDouble(reader), SingletonHolder2744.ReadDouble(reader)))))));
			Geometry = polyline;
		}

		public void WriteSeparated(System.IO.BinaryWriter writer) {
			Stage stage = GeometryStageReader.GetStage(GeometryRecordGetter.GetGeometry(this));
			switch (stage) {
			case Stage.Point:
			case Stage.Multipoint:
			case Stage.Polygon:
				WritePoints(GeometryRecordGetter.GetGeometry(this), writer);
				break;
			// Each polyline part is wrapped as its own polyline and written in turn. The parts
			// come out back to back, with no separator or per-part count between them.
			case Stage.Polyline:
				{
					global::System.Collections.Generic.IReadOnlyList<Part[]> parts = SingletonHolder2224.GetParts((PolylineGeometry)GeometryRecordGetter.GetGeometry(this));
					global::System.Collections.Generic.IEnumerator<PolylineGeometry> enumerator = SingletonHolder3744.GetEnumerator(System.Linq.Enumerable.Select<Part[], PolylineGeometry>(parts, part => SingletonHolder4874.CreatePolyline(part)));
					try {
						while (EnumeratorMoveNext2.MoveNext(enumerator)) {
							WritePoints(SingletonHolder3754.GetCurrent(enumerator), writer);
						}
					} finally {
						if (enumerator != null) {
							EnumeratorDisposer.Dispose(enumerator);
						}
					}
				}
				break;
			}
		}

		public void Write(System.IO.BinaryWriter writer) {
			Stage stage = GeometryStageReader.GetStage(GeometryRecordGetter.GetGeometry(this));
			// Any other stage writes nothing.
			if (stage == Stage.Point || stage == Stage.Multipoint || stage == Stage.Polygon || stage == Stage.Polyline) {
				WritePoints(GeometryRecordGetter.GetGeometry(this), writer);
			}
		}

		public void DeserializeHeader(System.IO.BinaryReader reader) {
			double x = SingletonHolder2744.ReadDouble(reader);
			double y = SingletonHolder2744.ReadDouble(reader);
			Point point = SingletonHolder2014.CreatePoint(x, y);
			Geometry = point;
		}

		public void DeserializeBody(System.IO.BinaryReader reader, int count) {
			// Reads count pairs in order. A count of zero yields an empty multipoint and consumes
			// no bytes.
			Point[] points = System.Linq.Enumerable.ToArray<Point>(System.Linq.Enumerable.Select<int, Point>(SingletonHolder4112.Range(0, count), new System.Func<int, Point>(i => SingletonHolder2014.CreatePoint(SingletonHolder2744.ReadDouble(reader), SingletonHolder2744.ReadDouble(reader)))));
			Geometry = MultipointBuilder.Build(points);
		}

		public void DeserializeFooter(System.IO.BinaryReader reader) {
			// The cast keeps only the low 32 bits of the stored long.
			int count = (int)SingletonHolder2774.ReadInt64(reader);
			RecordBodyReader.ReadBody(this, reader, count);
			long flags = SingletonHolder2774.ReadInt64(reader);
			long partCount = SingletonHolder2774.ReadInt64(reader);
			// Only a positive flags value reaches FlagHandler; zero and negative values skip it.
			if (flags > 0) {
				FlagHandler.Handle();
			}
			// Each further part is preceded by its own count. A partCount of zero or less reads no
			// further parts.
			for (int i = 0; i < partCount; i++) {
				count = (int)SingletonHolder2774.ReadInt64(reader);
				RecordBodyReader.ReadBody(this, reader, count);
			}
		}

		/// <summary>
		/// Tries the casts in order and returns the points of the first match. A single point
		/// becomes a one-element array, and any other geometry, or null, yields an empty sequence.
		/// </summary>
		private static global::System.Collections.Generic.IEnumerable<Point> GetPoints(NativeGeometry value) {
			Point point = value as Point;
			if (point != null) {
				return new Point[1] {
					point
				};
			}
			PointSet pointSet = value as PointSet;
			if (pointSet != null) {
				return EntryItemsReader.GetPoints(pointSet);
			}
			PolygonShape polygon = value as PolygonShape;
			if (polygon != null) {
				return EntryItemsReader.GetPoints(polygon);
			}
			PolylineGeometry polyline = value as PolylineGeometry;
			if (polyline != null) {
				return EntryItemsReader.GetPoints(polyline);
			}
			return global::System.Linq.Enumerable.Empty<Point>();
		}

		/// <summary>
		/// Writes each point as two doubles, x then y, with no count before them. The finally block
		/// disposes the enumerator even if a write throws.
		/// </summary>
		private static void WritePoints(NativeGeometry value, System.IO.BinaryWriter writer) {
			global::System.Collections.Generic.IEnumerator<Point> enumerator = SingletonHolder3444.GetEnumerator(GetPoints(value));
			try {
				while (EnumeratorMoveNext2.MoveNext(enumerator)) {
					Point point = SingletonHolder3454.GetCurrent(enumerator);
					SingletonHolder1954.WriteDouble(writer, SingletonHolder2204.GetX(point));
					SingletonHolder1954.WriteDouble(writer, SingletonHolder2214.GetY(point));
				}
			} finally {
				if (enumerator != null) {
					EnumeratorDisposer.Dispose(enumerator);
				}
			}
		}

		void IFlagSerializable.Deserialize(System.IO.BinaryReader reader, bool flagged) {
			// The leading long is read only to move past it, and its value is discarded. The flag
			// then picks which reader decodes the geometry.
			SingletonHolder2774.ReadInt64(reader);
			Geometry = flagged ? FlaggedGeometryReader.Read(reader) : GeometryReader.Read(reader);
		}
	}
}
