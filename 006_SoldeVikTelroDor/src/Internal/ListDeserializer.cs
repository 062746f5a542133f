/*
 * Deserialize decodes the writer's memory stream through the keys codec, then reads a record
 * count, then every record size, then each record body in that order; Reset acts on the same keys
 * instance, so the two share codec state.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class ListDeserializer
    {
        public List<ISerializable> Deserialize(BinaryWriter writer, Type itemType, Codec.CodecContext context)
        {
            byte[] data = BlockCodec.xxm(keys, SingletonHolder0912.rwj((MemoryStream)StreamAccess.xxk(writer)), ExportFormat.Compressed, context);
            // A null decode result returns null rather than an empty list, so callers must check
            // for it.
            if (data == null)
            {
                return null;
            }
            BinaryReader binaryReader = SingletonHolder4082.suu(ByteUtil.ToStream(data));
            int c = (int)SingletonHolder2774.ReadInt64(binaryReader);
            // The count is capped by the decoded length, so 10 bytes claiming 50 records throw
            // before any allocation.
            if (c < 0 || c > data.Length)
            {
                throw new InvalidDataException("Record count is out of range.");
            }
            int[] array = new int[c];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (int)SingletonHolder2774.ReadInt64(binaryReader);
            }
            List<ISerializable> list = ListFactory.xzq();
            for (int j = 0; j < c; j++)
            {
                ISerializable item = SharedInstanceHolder025.CreateInstance(itemType) as ISerializable;
                // Each record's stored size is passed along with the shared reader, which moves
                // forward through the bodies in order.
                fon.xyi(item, binaryReader, array[j]);
                ListAdder.xzs(list, item);
            }
            return list;
        }

        public void Reset()
        {
            CodecRegistry.Release(keys);
        }

        private readonly Codec keys = SingletonHolder5194.Create(2);
    }
}
