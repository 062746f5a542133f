/*
 * Wraps a single NativeContext and always uses the GlobalID field code. The wrapper registers a
 * geometry provider, sends header bytes with Write, and decodes read results. Those results are an
 * int32 count followed by that many int32 ids. Reset disposes the context, and the bridge never
 * recreates it.
 */
using System.Collections.Generic;
using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class NativeBridge
    {
        readonly NativeContext context_ = new NativeContext(0);

        public NativeBridge()
        { }

        public void SetProgressCallback(NativeContext.GeometryProvider provider)
        {
            context_.SetProvider(FieldTypeCode.GlobalID, provider);
        }

        public int RunNative(byte[] memory, FieldTypeCode code, NativeContext.FilterCallback filter)
        {
            return context_.Write(memory, code, filter);
        }

        public List<int> ReadResultIds(NativeContext.FilterCallback filter)
        {
            byte[] data = context_.Read(FieldTypeCode.GlobalID, filter);
            if (data == null)
                return null;

            List<int> list = null;

            using (var reader = new BinaryReader(new MemoryStream(data)))
            {
                int count = reader.ReadInt32();
                // A zero count returns null, like missing data, rather than an empty list.
                if (count == 0)
                    return null;

                list = new List<int>(count);

                for (int i = 0; i < count; i++)
                    list.Add(reader.ReadInt32());
            }

            return list;
        }

        public void Reset()
        {
            // Nothing recreates the context, so later calls reach a disposed context.
            context_.Dispose();
        }
    }
}
