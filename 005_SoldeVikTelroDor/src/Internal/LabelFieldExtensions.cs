using System;
using System.Linq;
using System.Text.RegularExpressions;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The field that label points are labelled with (Polylines to polygons): the field the first label class's expression names.
/// </summary>
internal static class LabelFieldExtensions
{
    private static readonly Regex FieldInExpression = new Regex(@"\[(?<name>[^\]]+)\]|\$feature\.(?<name>\w+)|\$feature\[""(?<name>[^""]+)""\]");

    /// <summary>The index of a feature class's label field: the one of the first layer over it in the active map; -1 for none.</summary>
    public static int GetLabelFieldIndex(this FeatureClass featureClass)
    {
        Map map = MapView.Active?.Map;
        FeatureLayer layer = map?.GetLayersAsFlattenedList().OfType<FeatureLayer>()
            .FirstOrDefault(l => l.GetFeatureClass() is FeatureClass layerClass && layerClass.GetPath() == featureClass.GetPath());
        return layer == null ? -1 : layer.GetLabelFieldIndex();
    }

    /// <summary>The index of the field that the layer's first label class names in its expression; -1 for none.</summary>
    public static int GetLabelFieldIndex(this FeatureLayer layer)
    {
        string expression = (layer.GetDefinition() as CIMFeatureLayer)?.LabelClasses?.FirstOrDefault()?.Expression
            ?? layer.LabelClasses.FirstOrDefault()?.Expression;
        if (string.IsNullOrEmpty(expression))
            return -1;
        Match match = FieldInExpression.Match(expression);
        return match.Success ? layer.GetFeatureClass().GetDefinition().FindField(match.Groups["name"].Value) : -1;
    }
}
