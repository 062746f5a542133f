namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder4134
{
    public static RasterInfo ffqm() => new RasterInfo();
}
