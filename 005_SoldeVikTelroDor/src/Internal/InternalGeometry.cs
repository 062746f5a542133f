/*
 * Wraps two native contexts that exchange byte buffers by field type code, and estimates a height
 * at a 2D location from three 3D points. NativeSession registers a geometry provider for the
 * small-integer code at construction, accepts raw bytes through ProcessBytes and decodes stored
 * bytes back into a list of 64-bit values cast to int. NativeDeserializer does the same exchange
 * for the OID code and rebuilds one IBinarySerializable object by reading its footer from the
 * returned bytes. TriangleCalculator uses a cross product to find the plane through the first
 * three points.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SoldeVik.TelroDor.Internal
{
        internal sealed class NativeSession : System.IDisposable
    {

                /// <summary>
                /// The provider is stored in a field before it is handed to the context, so the
                /// delegate stays reachable for as long as this session exists.
                /// </summary>
                public NativeSession()
        {
            provider = new NativeContext.GeometryProvider(ProvideGeometry);
            context.SetProvider(FieldTypeCode.SmallInteger, provider);
        }

                public int ProcessBytes(byte[] data, NativeContext.FilterCallback filter)
        {
            return context.Write(data, FieldTypeCode.SmallInteger, filter);
        }

                /// <summary>
                /// Returns null when the context has no data for the small-integer code; otherwise
                /// each 8-byte little-endian Int64 becomes one list entry.
                /// </summary>
                public System.Collections.Generic.List<int> ReadIntegers()
        {
            byte[] data = context.Read(FieldTypeCode.SmallInteger, null);
            if (data == null)
            {
                return null;
            }
            System.IO.BinaryReader reader = new System.IO.BinaryReader(new MemoryStream(data));
            // Integer division drops a trailing partial record, so 20 bytes give a count of 2 and
            // the last 4 bytes are never read.
            int count = data.Length / 8;
            System.Collections.Generic.List<int> objs = new System.Collections.Generic.List<int>(count);
            for (int index = 0; index < count; index++)
            {
                objs.Add((int)reader.ReadInt64());
            }
            return objs;
        }

                public void Dispose()
        {
            context.Dispose();
        }

        private NativeContext context = new NativeContext(7);

        private NativeContext.GeometryProvider provider;

        /// <summary>
        /// Always returns a zero pointer.
        /// </summary>
        private nint ProvideGeometry()
        {
            return System.IntPtr.Zero;
        }
    }

                internal sealed class NativeDeserializer
        {

                        public void RegisterCallback(NativeContext.GeometryProvider provider)
            {
                context.SetProvider(FieldTypeCode.OID, provider);
            }

                        public int ProcessBytes(byte[] data, NativeContext.FilterCallback filter)
            {
                return context.Write(data, FieldTypeCode.OID, filter);
            }

                        /// <summary>
                        /// typeT needs a public parameterless constructor, and because of the as
                        /// cast a type that does not implement IBinarySerializable gives null and
                        /// makes the ReadFooter call throw. A null read result returns null before
                        /// any instance is created.
                        /// </summary>
                        public IBinarySerializable Deserialize(System.Type typeT, NativeContext.FilterCallback filter)
            {
                byte[] data = context.Read(FieldTypeCode.OID, filter);
                if (data == null)
                {
                    return null;
                }
                System.IO.BinaryReader reader = new System.IO.BinaryReader(new MemoryStream(data));
                IBinarySerializable item = System.Activator.CreateInstance(typeT) as IBinarySerializable;
                item.ReadFooter(reader);
                return item;
            }

                        public void Release()
            {
                context.Dispose();
            }

            private NativeContext context = new NativeContext(3);
        }

                internal static class TriangleCalculator
        {

            /// <summary>
            /// Any points after the third are ignored. The plane normal n through the first three
            /// points gives z = z0 - (nx(x - x0) + ny(y - y0)) / nz. For points (0,0,0), (1,0,0)
            /// and (0,1,1), n is (0,-1,1), and location (0.5,0.5) yields 0 - (-0.5)/1 = 0.5.
            /// </summary>
            public static double ComputeMetric(System.Collections.Generic.IReadOnlyList<Point3D> points, Point2D location)
            {
                int count = points.Count;
                if (count < 3)
                {
                    throw new System.ArgumentException("At least three points are required.", "points");
                }
                Point3D first = points[0];
                Point3D second = points[1];
                Point3D third = points[2];
                Point3D edge1 = new Point3D();
                edge1.X = second.X - first.X;
                edge1.Y = second.Y - first.Y;
                edge1.Z = second.Z - first.Z;
                Point3D edge2 = new Point3D();
                edge2.X = third.X - first.X;
                edge2.Y = third.Y - first.Y;
                edge2.Z = third.Z - first.Z;
                Point3D normal = new Point3D();
                normal.X = edge1.Y * edge2.Z - edge1.Z * edge2.Y;
                normal.Y = -edge1.X * edge2.Z + edge1.Z * edge2.X;
                normal.Z = edge1.X * edge2.Y - edge1.Y * edge2.X;
                // A zero Z component means the three points are collinear in the XY projection or
                // the plane is vertical, so the division is skipped and the mean of the three Z
                // values is returned instead.
                if (normal.Z == 0)
                {
                    return (first.Z + second.Z + third.Z) / 3;
                }
                return first.Z - ((normal.X *
                    (location.X - first.X) +
                    normal.Y *
                    (location.Y - first.Y)) /
                    normal.Z);
            }
        }

        internal class Point2D
    {

                public double X
        {
            get
            {
                return x;
            }
            set
            {
                x = value;
            }
        }

                public double Y
        {
            get
            {
                return y;
            }
            set
            {
                y = value;
            }
        }

        private double x;

        private double y;
    }

        internal sealed class Point3D : Point2D
    {

                public double Z
        {
            get
            {
                return z;
            }
            set
            {
                z = value;
            }
        }

        private double z;
    }
}
