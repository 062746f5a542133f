namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder384
    {
        public static void pqb(ItemSource source) => source.Resolve();
    }
}
