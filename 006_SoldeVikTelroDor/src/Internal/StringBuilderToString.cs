namespace SoldeVik.TelroDor.Internal
{
    internal static class StringBuilderToString
    {
        public static string nhj(object value) => value.ToString();
    }
}
