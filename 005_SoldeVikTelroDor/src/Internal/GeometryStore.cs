/*
 * Wraps one native context created with kind 1 and routes every call through it under the Geometry
 * field type: provider registration, raw byte processing and typed reads. Release disposes that
 * context, and nothing here creates a new one.
 */
using System;
using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal sealed class GeometryStore
{
    private NativeContext context = new NativeContext(1);

    public void Write(NativeContext.GeometryProvider provider)
    {
        context.SetProvider(FieldTypeCode.Geometry, provider);
    }

    public int ProcessBytes(byte[] data, NativeContext.FilterCallback filter)
    {
        return context.Write(data, FieldTypeCode.Geometry, filter);
    }

    public IBinarySerializable ReadGeometry(Type type, NativeContext.FilterCallback filter, out int code)
    {
        code = 0;
        byte[] data = context.Read(FieldTypeCode.Geometry, filter);
        if (data == null)
        {
            return null;
        }
        // The buffer starts with Int64 values: a code (a negative one ends the read with null),
        // then a field count and that many field ids. The fields' data follows.
        BinaryReader reader = new BinaryReader(new MemoryStream(data));
        code = (int)reader.ReadInt64();
        if (code < 0)
        {
            return null;
        }
        int count = (int)reader.ReadInt64();
        int[] fieldIds = new int[count];
        for (int i = 0; i < count; i++)
        {
            fieldIds[i] = (int)reader.ReadInt64();
        }
        // The type needs a parameterless constructor. Each field id is then handed to Read in the
        // order it was listed.
        IBinarySerializable result = Activator.CreateInstance(type) as IBinarySerializable;
        for (int i = 0; i < count; i++)
        {
            result.Read(reader, fieldIds[i]);
        }
        return result;
    }

    public void Release()
    {
        context.Dispose();
    }
}
