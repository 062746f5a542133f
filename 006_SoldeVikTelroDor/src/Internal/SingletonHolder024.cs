namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder024
    {
        public static object GetEnd(TimeSpan2 span) => span.End;
    }
}
