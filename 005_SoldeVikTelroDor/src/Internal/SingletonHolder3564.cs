namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder3564
{
    public static bool ffmc(GeometryResultSerializer serializer) => serializer.TryWrite();
}
