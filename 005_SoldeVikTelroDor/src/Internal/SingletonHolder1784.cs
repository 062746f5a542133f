namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder1784
{
    public static void feyk(GeometryQueryOperation operation) => operation.Serialize();
}
