using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder514
    {
        public static void usn(CIMStroke stroke, LineJoinStyle joinStyle) => stroke.JoinStyle = joinStyle;
    }
}
