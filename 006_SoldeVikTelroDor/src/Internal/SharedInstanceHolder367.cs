namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder367
    {
        public static bool Invoke(FieldValidationResult result) => result.IsFieldExistInScope;
    }
}
