namespace SoldeVik.TelroDor.Internal
{
    internal static class brk
    {
        public static ColorStyle.Color qdu() => new ColorStyle.Color();
    }
}
