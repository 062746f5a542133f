using System.Collections.Generic;
using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder490
    {
        public static bool uqr(ref List<CIMColor>.Enumerator enumerator) => enumerator.MoveNext();
    }
}
