using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2273
    {
        public static void vkw(DocumentContainer document, List<Schema> schemas) => document.Documents = schemas;
    }
}
