namespace SoldeVik.TelroDor.Internal
{
    internal static class ValidNameExtractor
    {
        public static string Extract(FieldValidationResult result) => result.NewName;
    }
}
