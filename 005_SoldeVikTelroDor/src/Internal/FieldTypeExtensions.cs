/*
 * Extension check for whether one field type is compatible with another, plus two per-type
 * dictionaries of read-only type lists pre-sized for 17 entries.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal;

internal static partial class FieldTypeExtensions
{
    private static readonly Dictionary<FieldType, ReadOnlyCollection<FieldType>> _compatibleWithNumericCache = new(17);
    private static readonly Dictionary<FieldType, ReadOnlyCollection<FieldType>> _compatibleWithTextCache    = new(17);

    /// <summary>
    /// True when b appears in the list that GetCompatibleTypes returns for a.
    /// </summary>
    public static bool IsCompatibleWith(this FieldType a, FieldType b) => a.GetCompatibleTypes().Contains(b);
}
