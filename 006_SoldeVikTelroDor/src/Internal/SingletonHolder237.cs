using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder237
    {
        public static CIMFill pet(ISymbolFactory factory, CIMColor color) => factory.MakeFill(color);
    }
}
