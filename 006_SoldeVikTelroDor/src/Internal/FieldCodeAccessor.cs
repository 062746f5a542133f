namespace SoldeVik.TelroDor.Internal
{
    internal static class FieldCodeAccessor
    {
        public static FieldCode GetCode(AttributeField field) => field.Code;
    }
}
