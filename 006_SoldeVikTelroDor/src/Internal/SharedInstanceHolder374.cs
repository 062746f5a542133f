namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder374
    {
        public static string Invoke() => Resources.FieldValidation_ReadOnlyMatch;
    }
}
