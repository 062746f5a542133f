namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder066
    {
        public static FieldKind tka(DataRecord record) => record.Kind;
    }
}
