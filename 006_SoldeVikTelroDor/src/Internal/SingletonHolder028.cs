namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder028
    {
        public static object GetValue(SimpleData data) => data.Value;
    }
}
