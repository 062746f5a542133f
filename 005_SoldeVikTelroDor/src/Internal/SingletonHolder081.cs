using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder081
{
    public static void eiba(SpatialSelectionCursor cursor, List<int> fieldMap) => cursor.ObjectIds3 = fieldMap;
}
