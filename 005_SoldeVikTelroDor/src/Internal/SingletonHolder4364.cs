using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder4364
{
    public static List<IBinarySerializable> ffsg() => new List<IBinarySerializable>();
}
