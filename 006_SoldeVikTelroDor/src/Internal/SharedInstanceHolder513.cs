using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder513
    {
        public static void usl(CIMStroke stroke, LineCapStyle capStyle) => stroke.CapStyle = capStyle;
    }
}
