/*
 * Sends weighted geometries to native code through the GeometryStreamReader base, then decodes a
 * raster grid from the bytes read back. Call SetOptions and SetGeometries before WriteToNative.
 * WriteToNative serializes a header built from the options and passes it to the base
 * ReadGeometry(byte[]) overload. ProvideExtraBytes returns one geometry and its weight per call,
 * and null once the sequence ends. ReadGeometry() then collects all returned bytes and parses them
 * into a RasterInfo.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class GeometryStreamSession : GeometryStreamReader
    {
        const long HeaderVersion = 1L;

        /// <summary>
        /// Null until SetOptions is called; GetHeader dereferences it.
        /// </summary>
        GeometryOptions data_0_;
        IEnumerator<ScaledGeometryRecord<MapPoint2>> geometry_enumerator_;
        bool is_disposed_;

        public GeometryStreamSession(ProgressCallbackOptional memory = null)
            : base((ValueKindCode)4, FieldTypeCode.Blob, memory)
        { }

        public void SetOptions(GeometryOptions options)
        {
            data_0_ = options;
        }

        public void SetGeometries(IEnumerable<ScaledGeometryRecord<MapPoint2>> geometries)
        {
            // Replacing the sequence disposes the previous enumerator.
            if (geometry_enumerator_ != null)
                geometry_enumerator_.Dispose();
            geometry_enumerator_ = geometries.GetEnumerator();
        }

        public bool WriteToNative()
        {
            using (var memory = new MemoryStream())
            using (var writer = new BinaryWriter(memory))
            {
                long[] args = GetHeader();

                foreach (var arg in args)
                    writer.Write(arg);

                // Success means the base call returned exactly 0.
                return ReadGeometry(memory.ToArray()) == 0;
            }
        }

        long[] GetHeader()
        {
            Envelope3 shape = data_0_.Shape;

            // The header has 11 longs when an extent is present, 7 without one.
            var header = new long[shape != null ? 11 : 7];

            // header[6] is a flags word starting at 0: 32 = closed, 64 = has Z, 8 = extent
            // follows. A closed Z shape with an extent gives 32|64|8 = 104.
            header[0] = HeaderVersion;
            header[1] = GeometryKind.Point.ToShapeCode();
            header[2] = data_0_.Offset;
            header[3] = data_0_.PartCount;
            header[4] = data_0_.PointCount;
            header[5] = data_0_.Dimension;

            if (data_0_.IsClosed)
                header[6] |= 32L;

            if (data_0_.HasZ)
                header[6] |= 64L;

            if (shape != null)
            {
                header[6] |= 8L;
                header[7] = BitConverter.DoubleToInt64Bits(shape.XMin);
                header[8] = BitConverter.DoubleToInt64Bits(shape.YMin);
                header[9] = BitConverter.DoubleToInt64Bits(shape.XMax);
                header[10] = BitConverter.DoubleToInt64Bits(shape.YMax);
            }

            return header;
        }

        protected override byte[] ProvideExtraBytes()
        {
            // Returning null marks the end; SetGeometries must have been called first.
            if (!geometry_enumerator_.MoveNext())
                return null;

            var current = geometry_enumerator_.Current;

            using (var memory = new MemoryStream())
            using (var writer = new BinaryWriter(memory))
            {
                writer.WritePart(current.Geometry);
                // The weight directly follows the geometry bytes in the same record.
                writer.Write(current.Weight);

                return memory.ToArray();
            }
        }

        public RasterInfo ReadGeometry()
        {
            byte[] data = ReadAllBytes();
            // Null when the base read returns no bytes.
            if (data == null)
                return null;

            using (var memory = new MemoryStream(data))
            using (var reader = new BinaryReader(memory))
            {
                return reader.ReadRasterGrid();
            }
        }

        public override void Dispose()
        {
            if (is_disposed_)
                return;

            // The enumerator is released before the base cleanup runs.
            if (geometry_enumerator_ != null)
                geometry_enumerator_.Dispose();

            is_disposed_ = true;

            base.Dispose();
        }
    }
}
