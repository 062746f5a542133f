using System.Collections.Generic;
using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder491
    {
        public static void uqt(List<CIMColor> colors, CIMColor color) => colors.Add(color);
    }
}
