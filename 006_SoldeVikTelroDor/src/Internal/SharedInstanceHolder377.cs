namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder377
    {
        public static string Invoke() => Resources.FieldValidation_DuplicatedName;
    }
}
