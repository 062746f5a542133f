using System.Collections.Generic;
using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder500
    {
        public static void url(List<CIMSymbolLayer> layers, CIMFill fill) => layers.Add(fill);
    }
}
