using System.Collections.Generic;
using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder488
    {
        public static CIMColor uqn(ref List<CIMColor>.Enumerator enumerator) => enumerator.Current;
    }
}
