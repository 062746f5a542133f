namespace SoldeVik.TelroDor.Internal
{
    internal static class StringReplacer
    {
        public static string nmb(string value, string oldValue, string newValue) => value.Replace(oldValue, newValue);
    }
}
