namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder122
    {
        public static INamedCollection ovx(SourceLoader loader, string path, bool detectFormat) => loader.Load(path, detectFormat);
    }
}
