namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder1954
{
    public static PolygonAligner2 fezs(ProgressCallbackOptional progress) => new PolygonAligner2(progress);
}
