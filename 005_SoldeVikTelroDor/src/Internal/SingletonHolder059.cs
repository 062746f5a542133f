using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder059
{
    public static List<int> ehzi(SpatialSelectionCursor cursor) => cursor.ObjectIds3;
}
