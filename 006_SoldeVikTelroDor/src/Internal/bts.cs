using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class bts
    {
        public static void qik(List<SymbolReferenceRegistry.SymbolReference> references, SymbolReferenceRegistry.SymbolReference reference) => references.Add(reference);
    }
}
