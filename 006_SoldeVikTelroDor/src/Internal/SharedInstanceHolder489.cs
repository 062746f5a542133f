using System.Linq;
using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder489
    {
        // Two colours are the same when they are of one colour model with the same components and alpha.
        public static bool uqp(CIMColor left, CIMColor right) => left.GetType() == right.GetType() && left.Values.SequenceEqual(right.Values);
    }
}
