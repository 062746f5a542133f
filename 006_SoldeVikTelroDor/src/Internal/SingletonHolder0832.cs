namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0832
    {
        public static int Invoke() => typeof(SingletonHolder0832).Assembly.GetName().Version.Major;
        public static int rvt() => typeof(SingletonHolder0832).Assembly.GetName().Version.Major;
    }
}
