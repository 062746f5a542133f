using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder359
    {
        public static CIMLabelClass[] pod(CIMFeatureLayer layer) => layer.LabelClasses;
    }
}
