namespace SoldeVik.TelroDor.Internal
{
    internal static class NamedFieldNameAccessor
    {
        public static string GetName(NamedField field) => field.FieldName;
    }
}
