namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder019
    {
        public static FieldMapping.ValueFilter CreateValueFilter() => new FieldMapping.ValueFilter();
    }
}
