namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder318
    {
        public static ColorStyle.Color pkz() => ColorStyle.Color.Empty;
    }
}
