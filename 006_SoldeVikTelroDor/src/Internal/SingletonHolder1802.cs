namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1802
    {
        public static FieldKind Invoke(DataRecord record) => record.Kind;
    }
}
