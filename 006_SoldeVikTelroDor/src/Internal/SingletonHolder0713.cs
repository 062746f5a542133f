namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0713
    {
        public static TempDirectory Create() => new TempDirectory();
    }
}
