/*
 * Writes one configuration header block, followed by geometry payloads, and reads polyline
 * geometries back. Before TryWriteBlock, callers set the options, stage kind, maximum count,
 * extent and geometry sequence through the setters. The options are dereferenced without a check,
 * so SetOptions is required. BuildHeader packs everything into eleven longs, and a flags word in
 * slot 3 records which optional slots are filled. GetAdditionalData then yields one geometry per
 * call, prefixed according to its shape type, until the sequence ends.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class GeometryBlockSource : CipherContext2
    {
        private const long MAX_INTERNAL_MEMORY = 1;
        private ExportOptions3 m_options;
        private IEnumerator<NativeGeometry> m_geometryEnumerator;
        private Stage m_kind;
        private long m_maxCount;
        private Envelope2 m_bounds;
        private bool m_isDisposed = false;

        public GeometryBlockSource(ProgressNotifier notifier = null) : base(Channel.Default, ExportFormat.Default, notifier)
        {
        }

        public void SetOptions(ExportOptions3 options)
        {
            m_options = options;
        }

        public void SetKind(Stage kind)
        {
            m_kind = kind;
        }

        public void SetMaxCount(long maxCount)
        {
            m_maxCount = maxCount;
        }

        /// <summary>
        /// SetHeader and SetExtent both replace the same extent, and whichever is called last is
        /// the one written.
        /// </summary>
        public void SetHeader(Envelope2 bounds)
        {
            m_bounds = bounds;
        }

        public void SetExtent(double xMin, double yMin, double xMax, double yMax)
        {
            m_bounds = new Envelope2(xMin, yMin, xMax, yMax);
        }

        public void SetItems(IEnumerable<NativeGeometry> geometries)
        {
            if (m_geometryEnumerator != null)
                m_geometryEnumerator.Dispose();
            m_geometryEnumerator = geometries.GetEnumerator();
        }

        public bool TryWriteBlock()
        {
            using (MemoryStream u1 = new MemoryStream())
            using (BinaryWriter w1 = new BinaryWriter(u1))
            {
                long[] header = BuildHeader();

                BinaryWriterExtensions2.WriteLongArray(w1, header);

                // The block holds only the header; geometries are supplied afterwards through
                // GetAdditionalData. The method always returns true.
                ProcessBlock(u1.ToArray());

                return true;
            }
        } // TryWriteBlock()

        public PolylineGeometry ReadGeometry()
        {
            return PolylineGeometry.FromBytes(FinishOutput());
        } // ReadGeometry()

        public IEnumerable<PolylineGeometry> EnumerateGeometries()
        {
            PolylineGeometry geometry;
            // Enumeration ends at the first null that ReadGeometry returns.
            while ((geometry = ReadGeometry()) != null)
                yield return geometry;
        } // EnumerateGeometries()

        private long[] BuildHeader()
        {
            // Slots 4 and 5 are never assigned and stay zero. Slots 6 to 10 also stay zero unless
            // their flag is raised.
            long[] header = new long[11];

            header[0] = 1L;

            Stage kind = m_kind;
            // FinalMerge is written as Final, so a reader sees both stages as the same value.
            header[1] = kind == Stage.FinalMerge ? Convert.ToInt64(Stage.Final) : Convert.ToInt64(kind);
            header[2] = BitConverter.DoubleToInt64Bits(m_options.Tolerance);

            // The mode value takes the low bits, and feature bits 2, 4, 8 and 16 are ORed on top.
            // Example: with curves kept, an extent set and a maximum count of 500, the flags are
            // mode | 26 and slot 10 holds 500.
            long flags = (int)m_options.Mode;

            if (m_options.PreserveCurves)
                flags |= 2L;

            if (m_options.UseSpatialIndex)
                flags |= 4L;

            if (m_bounds != null)
            {
                flags |= 8L;
                header[6] = BitConverter.DoubleToInt64Bits(m_bounds.MinX);
                header[7] = BitConverter.DoubleToInt64Bits(m_bounds.MinY);
                header[8] = BitConverter.DoubleToInt64Bits(m_bounds.MaxX);
                header[9] = BitConverter.DoubleToInt64Bits(m_bounds.MaxY);
            }

            // A zero or negative count means no limit, so neither the flag nor slot 10 is set.
            if (m_maxCount > 0L)
            {
                flags |= 16L;
                header[10] = m_maxCount;
            }

            header[3] = flags;

            return header;
        } // BuildHeader()

        protected override byte[] GetAdditionalData()
        {
            if (!m_geometryEnumerator.MoveNext())
                return null;

            NativeGeometry geometry = m_geometryEnumerator.Current;

            using (MemoryStream u1 = new MemoryStream())
            using (BinaryWriter w1 = new BinaryWriter(u1))
            {
                // A point is written after two leading 1 values and a point set after one, while
                // polygons and polylines get no prefix. Any other geometry yields an empty array
                // rather than null, so only running out of geometries ends the data.
                if (geometry is Point point)
                {
                    w1.Write(1L);
                    w1.Write(1L);
                    w1.WriteEntry(point);
                }
                else if (geometry is PointSet pointSet)
                {
                    w1.Write(1L);
                    w1.WriteItemArray(pointSet);
                }
                else if (geometry is PolygonShape polygon)
                {
                    w1.WriteCountedItems(polygon);
                }
                else if (geometry is PolylineGeometry polyline)
                {
                    w1.WriteSignedCountedItems(polyline);
                }

                return u1.ToArray();
            }
        } // GetAdditionalData()

        public override void Dispose()
        {
            if (m_isDisposed)
                return;

            if (m_geometryEnumerator != null)
                m_geometryEnumerator.Dispose();

            m_isDisposed = true;

            base.Dispose();
        } // Dispose()
    } // GeometryBlockSource
} // SoldeVik.TelroDor.Internal
