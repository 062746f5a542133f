namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder371
    {
        public static bool Invoke(FieldValidationResult result) => result.IsNewField;
    }
}
