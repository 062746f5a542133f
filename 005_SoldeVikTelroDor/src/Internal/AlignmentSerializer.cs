/*
 * Feeds a GeometryStreamReader a three-long header plus a stream of points, then reads a polygon
 * back. SetSourceId, SetOptions and SetSource must all be called before TrySerialize, because
 * BuildHeader reads the flags and ProvideExtraBytes advances the enumerator. TrySerialize passes
 * the header bytes to ReadGeometry, and the ProvideExtraBytes override hands out one point's bytes
 * per call. Deserialize then builds a Polygon2 from the rings in the bytes returned by
 * ReadAllBytes.
 */
using System.Collections.Generic;
using System.IO;
using global::SoldeVik.Algorithms.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class AlignmentSerializer : GeometryStreamReader
    {
        public AlignmentSerializer(ProgressCallbackOptional progress = null)
            : base((ValueKindCode)6, (FieldTypeCode)10, progress)
        {
        }

        private const long HeaderVersion = (long)1;

        private long sourceId;
        public void SetSourceId(long id)
        {
            sourceId = id;
        }

        private AlignmentFlags flags;
        public void SetOptions(AlignmentFlags options)
        {
            flags = options;
        }

        private System.Collections.Generic.IEnumerator<MapPoint2> source;
        public void SetSource(System.Collections.Generic.IEnumerable<MapPoint2> points)
        {
            // Disposes any earlier enumerator before replacing it, so a second SetSource call does
            // not leave the first one open.
            var previous = source;
            if (previous != null)
                previous.Dispose();
            source = points.GetEnumerator();
        }

        public override void Dispose()
        {
            // Any Dispose call after the first does nothing.
            bool alreadyDisposed = disposed;
            if (!alreadyDisposed)
            {
                var enumerator = source;
                if (enumerator != null)
                    enumerator.Dispose();
                disposed = true;
                base.Dispose();
            }
        }

        protected override byte[] ProvideExtraBytes()
        {
            // Null means the points are exhausted. Because the enumerator is shared, each point is
            // handed out only once.
            if (!source.MoveNext())
                return null;
            return source.Current.ToBytes();
        }

        public bool TrySerialize()
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(stream))
                {
                    long[] header = BuildHeader();
                    writer.WriteInt64Array(header);
                    // Success requires ReadGeometry to return exactly zero; any other code counts
                    // as failure.
                    return (this.ReadGeometry(stream.ToArray()) == (int)0);
                }
            }
        }

        public System.Collections.Generic.IEnumerable<Polygon2> GetResult()
        {
            var polygon = Deserialize();
            if (polygon != null)
                yield return polygon;
        }

        public Polygon2 Deserialize()
        {
            using (var stream = new MemoryStream(this.ReadAllBytes()))
            {
                using (var reader = new BinaryReader(stream))
                {
                    return new Polygon2(reader.ReadRings());
                }
            }
        }

        private bool disposed;

        private long[] BuildHeader()
        {
            // Example: with snap and reversed both on, the third value is 128 | 256 = 384; with
            // only snap on, it is 128.
            long[] header = new long[] { HeaderVersion, sourceId, (flags.IsSnapEnabled) ? 128 : 0 };
            header[2] |= ((flags.IsReversed) ? 256 : 0);
            return header;
        }
    }
}
