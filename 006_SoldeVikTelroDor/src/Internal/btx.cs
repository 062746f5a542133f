using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class btx
    {
        // Two symbols are the same when their definitions (JSON) are.
        public static bool qiu(CIMSymbol left, CIMSymbol right) => left.ToJson() == right.ToJson();
    }
}
