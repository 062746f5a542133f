/*
 * Builds a list of entries of a caller-given type from a writer's stream, using one context that
 * Release passes on.
 */
namespace SoldeVik.TelroDor.Internal;

using System;
using System.Collections.Generic;
using System.IO;

internal sealed class EntryDecoder
{
    public void Release()
    {
        SingletonHolder4064.ffpy(this.context);
    }

    public List<IBinarySerializable> ReadEntries(BinaryWriter bw, Type t, NativeContext.FilterCallback op)
    {
        // The writer's result must be a MemoryStream or the cast throws; null data returns null,
        // not an empty list.
        byte[] data = SingletonHolder4084.ffqc(this.context, StaticInstanceHolder082.cqby((MemoryStream)SingletonHolder4074.ffqa(bw)), (FieldTypeCode)5, op);
        if (data == null)
        {
            return null;
        }
        BinaryReader binaryReader = StaticInstanceHolder407.cray(StaticInstanceHolder073.cqbg(data));
        // The data holds a count, then count sizes, then entries, each handled with its matching
        // size.
        int count = (int)SingletonHolder1614.fexc(binaryReader);
        int[] sizes = new int[count];
        for (int i = 0; i < count; i++)
        {
            sizes[i] = (int)SingletonHolder1614.fexc(binaryReader);
        }
        List<IBinarySerializable> list = SingletonHolder4364.ffsg();
        for (int index = 0; index < count; index++)
        {
            // If t does not implement IBinarySerializable, the as cast gives null here.
            IBinarySerializable entry = InstanceHolder0419.crmm(t) as IBinarySerializable;
            SingletonHolder4354.ffse(entry, binaryReader, sizes[index]);
            SingletonHolder4374.ffsi(list, entry);
        }
        return list;
    }

    private NativeContext context = SingletonHolder4004.ffpm(2);
}
