/*
 * Builds an ordered list of per-field sort specifications from name and order pairs, checking each
 * name against a data source. ApplySortOrder replaces the whole list. The indexer and SpatialSort
 * then read or adjust entries already in it but never add any. ToFieldList hands out a copy, and
 * the virtual IsFieldSortable decides which field types are kept.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace SoldeVik.TelroDor.Internal;

using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Objects.Data;

internal class FieldSortCollection
{
    /// <summary>
    /// The list follows input order, the first entry for a field wins, and plain and spatial
    /// specifications sit side by side.
    /// </summary>
    private readonly List<SortSpecification> _specifications = new List<SortSpecification>();

    public int Count
    {
        get
        {
            return _specifications.Count;
        }
    }

    public void ApplySortOrder(DataSource dataSource, IEnumerable<KeyValuePair<string, SortOrder>> sortOrders, SpatialSortOrder spatialSortOrder = SpatialSortOrder.NONE)
    {
        if (dataSource == null)
        {
            throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 59898));
        }

        // A null sequence returns before the clear, so the previous specifications stay, while an
        // empty one clears them.
        if (sortOrders == null)
        {
            return;
        }

        _specifications.Clear();

        if (sortOrders is ICollection collection && collection.Count <= 0)
        {
            return;
        }

        if (sortOrders is ICollection<KeyValuePair<string, SortOrder>> genericCollection && genericCollection.Count <= 0)
        {
            return;
        }

        // Names are deduplicated ignoring case: [("Name", ASCENDING), ("NAME", DESCENDING)] yields
        // only Name ascending.
        HashSet<string> addedFields = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach ((string fieldName, SortOrder sortOrder) in sortOrders)
        {
            if (string.IsNullOrWhiteSpace(fieldName))
            {
                continue;
            }

            // Any other SortOrder value, including an out-of-range cast, drops the entry.
            if (sortOrder != SortOrder.ASCENDING && sortOrder != SortOrder.DESCENDING)
            {
                continue;
            }

            if (addedFields.Contains(fieldName))
            {
                continue;
            }

            // Names the data source cannot resolve, or whose type the filter rejects, are skipped
            // and not marked as seen.
            IFieldDefinition field = dataSource.GetField(fieldName);
            if (field == null || !IsFieldSortable(field))
            {
                continue;
            }

            // Geometry fields become spatial specifications carrying the one spatialSortOrder
            // argument, so every geometry field gets the same method.
            if (field.FieldType == FieldType.Geometry)
            {
                SpatialSortSpecification spatialSpecification = new SpatialSortSpecification();
                spatialSpecification.FieldName = fieldName;
                spatialSpecification.SortOrder = sortOrder;
                spatialSpecification.SortMethod = spatialSortOrder;
                _specifications.Add(spatialSpecification);
            }
            else
            {
                SortSpecification specification = new SortSpecification();
                specification.FieldName = fieldName;
                specification.SortOrder = sortOrder;
                _specifications.Add(specification);
            }

            addedFields.Add(fieldName);
        }
    }

    /// <summary>
    /// ToList returns a new list, so callers can't change membership here, though the specification
    /// objects are shared.
    /// </summary>
    public IList<SortSpecification> ToFieldList()
    {
        return _specifications.ToList();
    }

    public SortOrder this[string fieldName]
    {
        get
        {
            // Matching uses case-sensitive ==, unlike the case-insensitive dedupe above, and an
            // unmatched name reads as ASCENDING.
            SortSpecification specification = _specifications.Find(s => s.FieldName == fieldName);
            if (specification == null)
            {
                return SortOrder.ASCENDING;
            }

            return specification.SortOrder;
        }

        set
        {
            // The value is checked even when no entry matches, and an unknown name is ignored
            // rather than added.
            if (!Enum.IsDefined(typeof(SortOrder), value))
            {
                throw new InvalidEnumArgumentException(StringResourceDecoder.Decrypt("", 62982), (int)value, typeof(SortOrder));
            }

            SortSpecification specification = _specifications.Find(s => s.FieldName == fieldName);
            if (specification != null)
            {
                specification.SortOrder = value;
            }
        }
    }

    public SpatialSortOrder SpatialSort
    {
        get
        {
            SpatialSortSpecification specification = _specifications.OfType<SpatialSortSpecification>().FirstOrDefault();
            if (specification == null)
            {
                return SpatialSortOrder.NONE;
            }

            return specification.SortMethod;
        }
        set
        {
            if (!Enum.IsDefined(typeof(SpatialSortOrder), value))
            {
                throw new InvalidEnumArgumentException(StringResourceDecoder.Decrypt("", 62402), (int)value, typeof(SpatialSortOrder));
            }

            // Only the first spatial specification changes; without one the set does nothing.
            SpatialSortSpecification specification = _specifications.OfType<SpatialSortSpecification>().FirstOrDefault();
            if (specification != null)
            {
                specification.SortMethod = value;
            }
        }
    }

    public void Clear()
    {
        _specifications.Clear();
    }

    /// <summary>
    /// OID always passes, and every other type must be in FieldTypeHelper.SortableTypes; subclasses
    /// can widen this.
    /// </summary>
    internal virtual bool IsFieldSortable(IFieldDefinition field)
    {
        FieldType fieldType = field.FieldType;
        if (fieldType != FieldType.OID)
        {
            return FieldTypeHelper.SortableTypes.Contains(fieldType);
        }

        return true;
    }
}
