namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder3544
{
    public static void ffly(GeometryResultSerializer serializer, GeometryKind geometryType) => serializer.SetGeometryType(geometryType);
}
