namespace SoldeVik.TelroDor.Internal
{
    internal static class btn
    {
        public static void qia(Icon icon, string href) => icon.Href = href;
    }
}
