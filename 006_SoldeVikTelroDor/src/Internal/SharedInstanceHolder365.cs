namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder365
    {
        public static string Invoke() => Resources.FieldValidation_SqlReservedWord;
    }
}
