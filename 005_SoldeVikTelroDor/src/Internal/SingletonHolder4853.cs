namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder4853
{
    public static void Invoke(GeometryQuery query, bool excludeEmpty) => query.ExcludeEmpty = excludeEmpty;
}
