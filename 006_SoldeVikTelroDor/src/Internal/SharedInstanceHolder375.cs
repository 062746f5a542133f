namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder375
    {
        public static bool Invoke(FieldValidationResult result) => result.IsTypeCompatible;
    }
}
