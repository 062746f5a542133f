namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder366
    {
        public static string Invoke() => Resources.FieldValidation_InvalidNameLength;
    }
}
