using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder362
    {
        public static CIMExpressionInfo poj(CIMFeatureTable table) => table.DisplayExpressionInfo;
    }
}
