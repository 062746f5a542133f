using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class cbo
    {
        public static List<Schema> qyc(DocumentContainer document) => document.Documents;
    }
}
