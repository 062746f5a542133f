using System.Collections.Generic;
using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder487
    {
        public static List<CIMColor>.Enumerator uql(List<CIMColor> colors) => colors.GetEnumerator();
    }
}
