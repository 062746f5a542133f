namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder3574
{
    public static Polyline2 ffme(GeometryResultSerializer serializer) => serializer.ReadResult();
}
