namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder20412
{
    public static PolygonFactory CreateFactory(ProgressCallbackOptional progress) => new PolygonFactory(progress);
}
