using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The name of a feature class's shape field.
/// </summary>
internal static class TableNameResolver
{
    public static string GetShapeFieldName(FeatureClass featureClass) => featureClass.GetDefinition().GetShapeField();
}
