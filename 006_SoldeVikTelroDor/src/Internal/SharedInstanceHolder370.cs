namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder370
    {
        public static string Invoke() => Resources.FieldValidation_Invalid;
    }
}
