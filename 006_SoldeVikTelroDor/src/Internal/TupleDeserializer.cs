/*
 * Runs a channel-2 codec over the bytes already written through a BinaryWriter, then reads the
 * TupleList result as grouped records, each paired with its group index and a double.
 */
using System;
using System.Collections.Generic;
using System.IO;
namespace SoldeVik.TelroDor.Internal
{
    internal sealed class TupleDeserializer
    {
        private Codec codec = SingletonHolder5194.Create(2);

        public List<Tuple<ISerializable?, int, double>> DeserializeTuples(BinaryWriter b, Type k, Codec.CodecContext v)
        {
            // b's underlying stream must be a MemoryStream or the cast throws; when the codec
            // returns null, the method returns null.
            byte[] array = BlockCodec.xxm(codec, SingletonHolder0912.rwj((MemoryStream)StreamAccess.xxk(b)), ExportFormat.TupleList, v);
            if (array == null)
            {
                return null;
            }
            BinaryReader binaryReader = SingletonHolder4082.suu(ByteUtil.ToStream(array));

            // Layout: group count, then one size per group, then the records group by group, each
            // followed by a double. For example, count 2 with sizes 1 and 2 gives three tuples
            // with group indices 0, 1 and 1.
            int num = (int)SingletonHolder2774.ReadInt64(binaryReader);
            int[] array2 = new int[num];
            for (int num3 = 0; num3 < num; num3++)
            {
                array2[num3] = (int)SingletonHolder2774.ReadInt64(binaryReader);
            }
            List<Tuple<ISerializable?, int, double>> list = fod.xxo();
            for (int i = 0; i < num; i++)
            {
                for (int j = 0; j < array2[i]; j++)
                {
                    // A new instance of k per record; the as-cast gives null when k doesn't
                    // implement ISerializable.
                    ISerializable obj = SharedInstanceHolder025.CreateInstance(k) as ISerializable;
                    foe.xxq(obj, binaryReader);
                    double num4 = SingletonHolder2744.xea(binaryReader);
                    list.Add(Tuple.Create(obj, i, num4));
                }
            }
            return list;
        }

        public void Release()
        {
            CodecRegistry.Release(codec);
        }
    }
}
