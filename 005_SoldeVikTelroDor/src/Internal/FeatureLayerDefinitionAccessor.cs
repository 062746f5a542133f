using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The feature table of a feature layer's definition.
/// </summary>
internal static class FeatureLayerDefinitionAccessor
{
    public static CIMFeatureTable dsvc(CIMFeatureLayer definition) => definition.FeatureTable;
}
