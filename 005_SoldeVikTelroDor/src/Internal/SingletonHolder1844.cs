namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder1844
{
    public static GeometryQueryOperation feyw(ProgressCallbackOptional progress) => new GeometryQueryOperation(progress);
}
