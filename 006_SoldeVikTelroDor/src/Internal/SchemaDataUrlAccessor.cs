namespace SoldeVik.TelroDor.Internal
{
    internal static class SchemaDataUrlAccessor
    {
        public static string GetSchemaUrl(SchemaData schemaData) => schemaData.SchemaUrl;
    }
}
