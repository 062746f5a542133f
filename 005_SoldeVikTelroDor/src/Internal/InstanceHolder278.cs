using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder278
{
    public static FeatureClass ebdc(SelectionEnvelopeTask task) => task.FeatureClass;
}
