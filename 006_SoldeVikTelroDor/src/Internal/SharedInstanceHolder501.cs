using System.Collections.Generic;
using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder501
    {
        public static CIMSymbolLayer[] urn(List<CIMSymbolLayer> layers) => layers.ToArray();
    }
}
