using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder327
    {
        public static CIMLineSymbol plr(ISymbolFactory factory, CIMStroke stroke) => factory.MakeLineSymbol(stroke);
    }
}
