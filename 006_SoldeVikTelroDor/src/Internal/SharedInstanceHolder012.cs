namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder012
    {
        public static AppInfo tfu() => AppInfo.Instance;
    }
}
