using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SchemaEnumeratorFactory
    {
        public static List<Schema>.Enumerator GetEnumerator(List<Schema> schemas) => schemas.GetEnumerator();
    }
}
