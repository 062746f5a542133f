using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder354
    {
        public static void pnt(StyleSettings settings, CIMSymbolReference reference) => settings.SymbolReference = reference;
    }
}
