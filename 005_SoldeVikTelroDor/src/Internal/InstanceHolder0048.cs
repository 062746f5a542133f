using System;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder0048
{
    public static void ffxy(MapPoint2[] points, int index, int length) => Array.Reverse(points, index, length);
}
