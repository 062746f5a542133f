using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder4923
{
    public static FeatureClass Invoke(AsyncFeatureEditor editor) => editor.FeatureClass;
}
