using System.Collections.Generic;
using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder498
    {
        public static List<CIMSymbolLayer> urh(CIMSymbolLayer[] layers) => new List<CIMSymbolLayer>(layers);
    }
}
