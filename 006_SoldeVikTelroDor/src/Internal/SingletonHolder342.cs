namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder342
    {
        public static DocumentContainer pmv(ItemSource source) => source.PrimaryDocument;
    }
}
