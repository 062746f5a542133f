/*
 * Wraps a native context created for a given value kind and exposes provider registration, byte
 * processing and a point query for any field type. ReadVertices encodes a query point, sends it
 * through Query and decodes a fixed triple of vertices from the reply. Release disposes the
 * context.
 */
using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal sealed class VertexStore
{
    private readonly NativeContext context;

    public VertexStore(ValueKindCode kind)
    {
        context = new NativeContext((int)kind);
    }

    public void Write(FieldTypeCode fieldType, NativeContext.GeometryProvider provider)
    {
        context.SetProvider(fieldType, provider);
    }

    public int ProcessBytes(byte[] data, FieldTypeCode fieldType, NativeContext.FilterCallback filter)
    {
        return context.Write(data, fieldType, filter);
    }

    public Vertex[] ReadVertices(double x, double y, FieldTypeCode fieldType, NativeContext.FilterCallback filter)
    {
        byte[] result;
        using (MemoryStream memoryStream = new MemoryStream())
        {
            using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
            {
                // The request is a leading Int64 zero followed by the X and Y doubles, 24 bytes in
                // all.
                binaryWriter.Write(0L);
                binaryWriter.Write(x);
                binaryWriter.Write(y);
                // ToArray copies the bytes written so far, and Query is called before the streams
                // are disposed.
                result = context.Query(fieldType, memoryStream.ToArray(), filter);
            }
        }
        // A null reply from Query yields null rather than an empty array.
        if (result == null)
        {
            return null;
        }
        using (MemoryStream memoryStream = new MemoryStream(result))
        {
            using (BinaryReader binaryReader = new BinaryReader(memoryStream))
            {
                // The reply is read as exactly three records of an Int64 id and X and Y doubles,
                // 24 bytes each and 72 in all. A shorter reply makes the reader throw
                // EndOfStreamException.
                Vertex[] vertices = new Vertex[3];
                for (int i = 0; i < vertices.Length; i++)
                {
                    long id = binaryReader.ReadInt64();
                    double vertexX = binaryReader.ReadDouble();
                    double vertexY = binaryReader.ReadDouble();
                    vertices[i] = new Vertex(id, vertexX, vertexY);
                }
                return vertices;
            }
        }
    }

    public void Release()
    {
        context.Dispose();
    }

    /// <summary>
    /// An immutable id and coordinate pair returned by ReadVertices.
    /// </summary>
    public struct Vertex
    {
        private readonly long id;

        private readonly double x;

        private readonly double y;

        public long Id => id;

        public double X => x;

        public double Y => y;

        public Vertex(long id, double x, double y)
        {
            this.id = id;
            this.x = x;
            this.y = y;
        }
    }
}
