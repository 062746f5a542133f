namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder369
    {
        public static bool Invoke(FieldValidationResult result) => result.IsInvalid;
    }
}
