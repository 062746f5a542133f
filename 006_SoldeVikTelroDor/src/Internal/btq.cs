using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class btq
    {
        public static List<SymbolReferenceRegistry.SymbolReference> qig() => new List<SymbolReferenceRegistry.SymbolReference>();
    }
}
