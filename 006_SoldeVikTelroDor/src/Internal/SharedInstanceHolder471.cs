using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder471
    {
        public static CIMLineSymbol upf(CIMHatchFill fill) => fill.LineSymbol;
    }
}
