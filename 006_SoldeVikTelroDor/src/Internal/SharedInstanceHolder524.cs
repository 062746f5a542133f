using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder524
    {
        public static void uth(CIMColorSubstitution substitution, CIMColor color) => substitution.NewColor = color;
    }
}
