namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0723
    {
        public static string GetPath(TempDirectory directory, string name) => directory.Resolve(name);
    }
}
