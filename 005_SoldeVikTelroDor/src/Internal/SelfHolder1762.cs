using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder1762
{
    public static void duwo(SpatialQueryFilter filter, SpatialRelationship relationship) => filter.SpatialRelationship = relationship;
}
