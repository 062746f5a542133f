using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder0063
{
    public static long GetObjectId(Feature feature) => feature.GetObjectID();
}
