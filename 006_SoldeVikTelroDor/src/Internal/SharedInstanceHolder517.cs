using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder517
    {
        public static void ust(CIMStroke stroke, double miterLimit) => stroke.MiterLimit = miterLimit;
    }
}
