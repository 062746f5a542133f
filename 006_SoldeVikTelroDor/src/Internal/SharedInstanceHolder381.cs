namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder381
    {
        public static string Invoke() => Resources.FieldValidation_RenamedTo;
    }
}
