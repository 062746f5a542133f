namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder044
    {
        public static string GetName(SimpleData data) => data.Name;
    }
}
