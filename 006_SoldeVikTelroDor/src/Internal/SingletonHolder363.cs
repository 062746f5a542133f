using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder363
    {
        public static void pol(LabelSettings settings, CIMExpressionInfo expressionInfo) => settings.ExpressionInfo = expressionInfo;
    }
}
