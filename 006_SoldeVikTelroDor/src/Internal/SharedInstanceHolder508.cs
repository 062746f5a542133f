using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder508
    {
        public static void usb(CIMSolidFill fill, CIMColor color) => fill.Color = color;
    }
}
