namespace SoldeVik.TelroDor.Internal
{
    internal static class bth
    {
        public static string qho(ItemSource source) => source.GetLocation();
    }
}
