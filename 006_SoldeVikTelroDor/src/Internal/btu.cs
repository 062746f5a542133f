using System;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class btu
    {
        public static SymbolReferenceRegistry.SymbolReference qio(List<SymbolReferenceRegistry.SymbolReference> references, Predicate<SymbolReferenceRegistry.SymbolReference> match) => references.Find(match);
    }
}
