using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder492
    {
        public static CIMColor uqv(CIMColorSubstitution substitution) => substitution.NewColor;
    }
}
