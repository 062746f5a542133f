using System.Collections.Generic;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The field descriptions of a feature layer.
/// </summary>
internal static class LayerFieldsFactory
{
    public static IReadOnlyList<FieldDescription> efgy(FeatureLayer layer) => layer.GetFieldDescriptions();
}
