namespace SoldeVik.TelroDor.Internal
{
    internal static class ajb
    {
        public static string nmz(string text, string oldValue, string newValue) => text.Replace(oldValue, newValue);
    }
}
