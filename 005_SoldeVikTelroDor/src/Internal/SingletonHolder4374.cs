using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder4374
{
    public static void ffsi(List<IBinarySerializable> list, IBinarySerializable item) => list.Add(item);
}
