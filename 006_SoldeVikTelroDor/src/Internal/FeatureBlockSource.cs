/*
 * Writes polyline geometries as serialized blocks and reads polyline records back one at a time.
 * WriteBlock builds a header of longs (a leading 1 and 8, the extent bits, the part count and
 * per-part sizes), appends every part's points, and passes the bytes to the inherited Serialize.
 * Points supplied through SetItems are taken one per GetAdditionalData call, each prefixed with
 * its offset. SetHeader and SetItems must both be called before WriteBlock, because the header
 * reads the stored extent and the point enumerator is used without a null check.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class FeatureBlockSource : CipherContext2
    {
        private const long MAX_INTERNAL_MEMORY = 1;
        private IEnumerator<PositionedItem<Point>> m_pointEnumerator;
        /// <summary>
        /// The extent fills header slots 2 to 5. It is null until SetHeader is called, and
        /// GetPartOffsets dereferences it.
        /// </summary>
        private Envelope2 m_bounds;
        private bool m_isDisposed = false;

        public FeatureBlockSource(ProgressNotifier notifier = null) : base(Channel.Default, ExportFormat.Polyline, notifier)
        {
        }

        public void SetHeader(Envelope2 bounds)
        {
            m_bounds = bounds;
        }

        public void SetItems(IEnumerable<PositionedItem<Point>> points)
        {
            // Disposes any earlier enumerator so that a second SetItems call releases the first
            // sequence; the last call wins.
            if (m_pointEnumerator != null)
                m_pointEnumerator.Dispose();
            m_pointEnumerator = points.GetEnumerator();
        }

        public int WriteBlock(PolylineGeometry geom)
        {
            int contentLength = 0;
            using (MemoryStream u1 = new MemoryStream())
            using (BinaryWriter w1 = new BinaryWriter(u1))
            {
                long[] offsets = GetPartOffsets(geom);

                BinaryWriterExtensions2.WriteLongArray(w1, offsets);

                foreach (Part[] array in geom.Parts)
                {
                    foreach (var pt in array)
                    {
                        w1.WritePair(pt);
                    }
                }

                m_pointEnumerator.Reset();
                // Returns the length reported by Serialize for the buffered header and points.
                contentLength = ProcessBlock(u1.ToArray());
            }
            return contentLength;
        }

        public IEnumerable<PositionedItem<PolylineGeometry>> EnumerateItems()
        {
            PositionedItem<PolylineGeometry> item;
            while ((item = ReadItem()) != null)
                yield return item;
        } // EnumerateItems()

        private long[] GetPartOffsets(PolylineGeometry geom)
        {
            int partCount = geom.PartCount;
            // Seven fixed slots come first, then one slot per part; for example, two parts give
            // nine longs.
            long[] offsets = new long[7 + partCount];

            offsets[0] = 1L;
            offsets[1] = 8L;
            // Each double is stored as its raw IEEE bit pattern, so it fits the long array without
            // loss.
            offsets[2] = BitConverter.DoubleToInt64Bits(m_bounds.MinX);
            offsets[3] = BitConverter.DoubleToInt64Bits(m_bounds.MinY);
            offsets[4] = BitConverter.DoubleToInt64Bits(m_bounds.MaxX);
            offsets[5] = BitConverter.DoubleToInt64Bits(m_bounds.MaxY);
            offsets[6] = partCount;

            FillPartSizes(geom, offsets, 7, -1);

            return offsets;
        } // GetPartOffsets()

        private static void FillPartSizes(PolylineGeometry geom, long[] offsets, int index, int sign)
        {
            foreach (Part[] array in geom.Parts)
            {
                // Only slot 7, the first part, keeps a positive size; every later part is
                // multiplied by sign, which is -1 here. Parts of 3 and 4 elements give 6 and -8.
                offsets[index] = array.Length * 2 * (index == 7 ? 1 : sign);
                index++;
            }
        } // FillPartSizes()

        protected override byte[] GetAdditionalData()
        {
            // Returns null once the points run out, which ends the extra data.
            if (!m_pointEnumerator.MoveNext())
                return null;

            PositionedItem<Point> data = m_pointEnumerator.Current;

            using (MemoryStream u1 = new MemoryStream())
            using (BinaryWriter w1 = new BinaryWriter(u1))
            {
                w1.Write(data.Offset);
                w1.WriteEntry(data.Item);

                return u1.ToArray();
            }
        } // GetAdditionalData()

        private PositionedItem<PolylineGeometry> ReadItem()
        {
            byte[] record = FinishOutput();

            if (record == null)
                return null;

            using (MemoryStream u1 = new MemoryStream(record))
            using (BinaryReader r1 = new BinaryReader(u1))
            {
                long recordId = r1.ReadInt64();

                // A negative id is an error code rather than a record, so reading stops and that
                // code is thrown.
                if (recordId < 0)
                    throw Errors.FromCode((int)recordId);

                return new PositionedItem<PolylineGeometry>(r1.ReadZgWithIndices(), recordId);
            }
        } // ReadItem()

        public override void Dispose()
        {
            // The flag makes repeated Dispose calls harmless and disposes the base only once.
            if (m_isDisposed)
                return;

            if (m_pointEnumerator != null)
                m_pointEnumerator.Dispose();

            m_isDisposed = true;

            base.Dispose();
        } // Dispose()
    } // FeatureBlockSource
} // SoldeVik.TelroDor.Internal
