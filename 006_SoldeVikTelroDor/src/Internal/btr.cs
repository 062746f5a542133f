using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class btr
    {
        public static int qii(List<SymbolReferenceRegistry.SymbolReference> references) => references.Count;
    }
}
