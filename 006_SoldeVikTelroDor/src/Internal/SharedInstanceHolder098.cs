namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder098
    {
        public static AppInfo tmm() => new AppInfo();
    }
}
