namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4994
    {
        public static ExportOptions3 xvi() => new ExportOptions3();
    }
}
