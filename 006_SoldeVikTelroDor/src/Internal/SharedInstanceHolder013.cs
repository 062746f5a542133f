namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder013
    {
        public static EntityCollection tfw(AppInfo info) => info.Configuration;
    }
}
