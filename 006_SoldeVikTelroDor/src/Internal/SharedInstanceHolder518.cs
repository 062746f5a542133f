using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder518
    {
        public static void usv(CIMStroke stroke, double width) => stroke.Width = width;
    }
}
