using System.Linq;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Matches the fields of a processor's target with the fields of its source.
/// </summary>
internal static class AttributeUtils
{
    /// <summary>
    /// One setting per target field: the index of the source field of the same name, -1 for none and for the object id.
    /// </summary>
    public static FieldCapitalizationSettings[] getAttributesOfShapeFile(FeatureQueryCursor cursor)
    {
        if (cursor.Target == null)
            return [];
        return cursor.Target.GetDefinition().GetFields()
            .Select(field => new FieldCapitalizationSettings(field.FieldType == FieldType.OID ? -1 : cursor.Layer.FindField(field.Name)))
            .ToArray();
    }

    /// <summary>
    /// The index of the shape field in the buffer, or -1.
    /// </summary>
    public static int getGeometryIndex(RowBuffer buffer, string shapeFieldName)
    {
        if (buffer == null || string.IsNullOrEmpty(shapeFieldName))
            return -1;
        return buffer.FindField(shapeFieldName);
    }
}
