using System;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Field types by what can be done with their values.
/// </summary>
internal static class FieldTypeHelper
{
    /// <summary>
    /// The types whose values order (numbers, texts, dates and ids); blobs, rasters, XML and shapes don't.
    /// </summary>
    public static IReadOnlyCollection<FieldType> SortableTypes { get; } = new HashSet<FieldType>
    {
        FieldType.SmallInteger, FieldType.Integer, FieldType.BigInteger, FieldType.Single, FieldType.Double, FieldType.String,
        FieldType.Date, FieldType.DateOnly, FieldType.TimeOnly, FieldType.TimestampOffset, FieldType.GUID, FieldType.GlobalID,
    };

    private static readonly FieldType[] NumericTypes = { FieldType.SmallInteger, FieldType.Integer, FieldType.BigInteger, FieldType.Single, FieldType.Double };

    private static readonly FieldType[] DateTypes = { FieldType.Date, FieldType.DateOnly, FieldType.TimeOnly, FieldType.TimestampOffset };

    /// <summary>
    /// The types of the same kind as <paramref name="type"/> (numbers, dates), a new field of which can hold its values.
    /// </summary>
    public static IReadOnlyList<FieldType> GetRelatedTypes(FieldType type)
        => NumericTypes.Contains(type) ? NumericTypes : DateTypes.Contains(type) ? DateTypes : new[] { type };

    /// <summary>
    /// The types of the existing fields whose values convert to <paramref name="type"/>: any value but blobs, rasters and shapes to text,
    /// else the types of the same kind.
    /// </summary>
    public static IReadOnlyList<FieldType> GetConvertibleTypes(FieldType type)
        => type == FieldType.String
            ? Enum.GetValues<FieldType>().Where(t => t != FieldType.Blob && t != FieldType.Raster && t != FieldType.Geometry).ToArray()
            : GetRelatedTypes(type);
}
