namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder030
    {
        public static string the() => SoldeVik.TelroDor.Licensing.Resources.LocalizedString;
    }
}
