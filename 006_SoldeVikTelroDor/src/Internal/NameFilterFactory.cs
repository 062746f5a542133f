namespace SoldeVik.TelroDor.Internal
{
    internal static class NameFilterFactory
    {
        public static FieldMapping.NameFilter Create() => new FieldMapping.NameFilter();
    }
}
