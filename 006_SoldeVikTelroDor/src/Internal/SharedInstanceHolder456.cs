using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder456
    {
        public static double uob(CIMTextSymbol symbol) => symbol.Height;
    }
}
