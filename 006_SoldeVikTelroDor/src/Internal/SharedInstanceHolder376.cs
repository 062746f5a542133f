namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder376
    {
        public static string Invoke() => Resources.FieldValidation_TypeMismatch;
    }
}
