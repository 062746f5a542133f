namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder4873
{
    public static void Invoke(GeometryQuery query, bool returnZ) => query.ReturnZ = returnZ;
}
