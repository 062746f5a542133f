namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder368
    {
        public static string Invoke() => Resources.FieldValidation_ExistsInScope;
    }
}
