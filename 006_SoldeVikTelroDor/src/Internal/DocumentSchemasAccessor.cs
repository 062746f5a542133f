using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class DocumentSchemasAccessor
    {
        public static List<Schema> GetSchemas(DocumentContainer document) => document.Documents;
    }
}
