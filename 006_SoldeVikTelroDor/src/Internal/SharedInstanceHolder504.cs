using System.Collections.Generic;
using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder504
    {
        public static void urt(List<CIMSymbolLayer> layers, int index, CIMStroke stroke) => layers.Insert(index, stroke);
    }
}
