using System.Collections.Generic;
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
}
