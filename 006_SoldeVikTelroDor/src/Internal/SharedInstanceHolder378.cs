namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder378
    {
        public static string Invoke() => Resources.FieldValidation_InvalidCharacter;
    }
}
