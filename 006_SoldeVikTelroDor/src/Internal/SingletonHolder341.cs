namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder341
    {
        public static ItemSource pmt(string path, bool withSecondary) => new ItemSource(path, withSecondary);
    }
}
