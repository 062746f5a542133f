namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder321
    {
        public static string plf(Icon icon) => icon.Href;
    }
}
