using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder324
    {
        public static CIMStroke pll(ISymbolFactory factory, CIMColor color, double width) => factory.MakeStroke(color, width);
    }
}
