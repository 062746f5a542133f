namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder4084
{
    public static byte[] ffqc(NativeContext context, byte[] query, FieldTypeCode code, NativeContext.FilterCallback filter) => context.Query(code, query, filter);
}
