/*
 * Sends a polygon through a GeometryStreamReader and gets back a list of integer indices.
 * ExportIndices writes a version long and the polygon as a multipolygon into memory, then passes
 * those bytes to ReadGeometry. If the returned code is not negative, ReadIndices reads the bytes
 * from ReadAllBytes as consecutive 8-byte integers and casts each one to int.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class IndexSerializer : GeometryStreamReader
    {
        public IndexSerializer(ProgressCallbackOptional progress = null)
            : base((ValueKindCode)7, (FieldTypeCode)11, progress)
        {
        }

        private const long HeaderVersion = (long)1;

        public System.Collections.Generic.List<int> ExportIndices(Polygon2 polygon)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(stream))
                {
                    writer.Write(HeaderVersion);
                    writer.WriteMultiPolygon(polygon);
                    // Only a negative code counts as failure here, whereas AlignmentSerializer
                    // requires exactly zero.
                    return (this.ReadGeometry(stream.ToArray()) < (int)(0)) ? null : this.ReadIndices();
                }
            }
        }

        private System.Collections.Generic.List<int> ReadIndices()
        {
            byte[] data = this.ReadAllBytes();
            if (!(data != null))
                return null;
            using (var stream = new MemoryStream(data))
            {
                using (var reader = new BinaryReader(stream))
                {
                    // Trailing bytes beyond a multiple of 8 are ignored; for example, 20 bytes
                    // give a count of 2.
                    int count = (int)(data.Length / (int)8);
                    int index = 0;
                    var indices = new System.Collections.Generic.List<int>((int)(count));
                    for (; index < count;)
                    {
                        indices.Add((int)reader.ReadInt64());
                        index++;
                    }
                    return indices;
                }
            }
        }
    }
}
