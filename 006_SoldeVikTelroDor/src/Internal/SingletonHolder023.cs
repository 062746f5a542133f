namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder023
    {
        public static object GetBegin(TimeSpan2 span) => span.Begin;
    }
}
