namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1222
    {
        public static bool ryt(ref int? value) => value.HasValue;
    }
}
