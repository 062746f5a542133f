using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder461
    {
        // A fill whose drawing has a width of its own: the line of a hatch fill.
        public static CIMLineSymbol uol(CIMFill fill) => (fill as CIMHatchFill)?.LineSymbol;
    }
}
