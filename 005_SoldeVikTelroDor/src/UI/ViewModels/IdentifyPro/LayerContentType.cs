/*
 * Gives each content kind its own bit, from 0x1 to 0x40, so kinds can be combined with a bitwise
 * OR.
 */
namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro
{
    public enum LayerContentType
    {
        Point = 0x1,
        Polyline = 0x2,
        Polygon = 0x4,
        Multipoint = 0x8,
        Annotation = 0x10,
        Multipatch = 0x20,
        Raster = 0x40
    }
}
