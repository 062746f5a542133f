/*
 * Builds and keeps an ordered list of sort keys for a table, each one a field name with ascending
 * or descending order. Geometry fields also carry a spatial sort method. SetFieldSortOrders
 * rebuilds the list by checking each requested pair against the table definition. The indexer and
 * SpatialSortMethod change only entries that already exist and never add new ones.
 * GetFieldSortOrders returns a new list, but it holds the same entry objects, so changing an entry
 * changes this holder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using ArcGIS.Core.Data;
using ArcGIS.Desktop.Mapping;

using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Tools.DataConverters;

using SortOrder = SoldeVik.TelroDor.Enums.SortOrder;

namespace SoldeVik.TelroDor.Tools.SortFeatures
{
    public class FieldOrderHolder
    {
        private readonly List<FieldOrderInfo> _fieldOrderInfos = new List<FieldOrderInfo>();

        /// <summary>
        /// Gets the count of fields and spatial methods
        /// </summary>
        public int Count => _fieldOrderInfos.Count;

        public void SetFieldSortOrders(IDisplayTable table, IEnumerable<KeyValuePair<string, SortOrder>> fieldSortOrders, SpatialSortOrder sortMethod = SpatialSortOrder.NONE)
        {
            if (table == null)
            {
                throw new ArgumentNullException(nameof(table));
            }

            // A null argument returns before the list is cleared, so the previous sort keys are
            // kept.
            if (fieldSortOrders == null)
            {
                return;
            }

            TableDefinition tableDefinition = table.GetTable().GetDefinition();
            // Clearing happens before the emptiness checks, so an empty collection leaves the
            // holder with no sort keys.
            _fieldOrderInfos.Clear();

            if (fieldSortOrders is System.Collections.ICollection col)
            {
                if (col.Count <= 0)
                {
                    return;
                }
            }

            if (fieldSortOrders is ICollection<KeyValuePair<string, SortOrder>> cont && cont.Count <= 0)
            {
                return;
            }

            // Duplicates are matched without regard to case and the first accepted pair wins. For
            // example, "Name" then "NAME" keeps only the "Name" entry.
            HashSet<string> usedColumns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            foreach (KeyValuePair<string, SortOrder> sortOrder in fieldSortOrders)
            {
                if (string.IsNullOrEmpty(sortOrder.Key))
                {
                    continue;
                }

                if (sortOrder.Value != SortOrder.ASCENDING && sortOrder.Value != SortOrder.DESCENDING)
                {
                    continue;
                }

                int index = tableDefinition.FindField(sortOrder.Key);
                if (index < 0)
                {
                    continue;
                }

                Field field = tableDefinition.GetFields()[index];
                if (!DoesTableContainColumnForField(field))
                {
                    continue;
                }

                // The duplicate check runs after validation. A pair skipped for an unsupported
                // order does not block a later valid pair for the same field.
                if (usedColumns.Contains(sortOrder.Key))
                {
                    continue;
                }

                if (field.FieldType == FieldType.Geometry)
                {
                    // Every accepted geometry field gets the same sortMethod argument.
                    _fieldOrderInfos.Add(new SpatialFieldOrderInfo { FieldName = sortOrder.Key, SortOrder = sortOrder.Value, SortMethod = sortMethod });
                }
                else
                {
                    _fieldOrderInfos.Add(new FieldOrderInfo { FieldName = sortOrder.Key, SortOrder = sortOrder.Value });
                }

                usedColumns.Add(sortOrder.Key);
            }
        }

        public IList<FieldOrderInfo> GetFieldSortOrders()
        {
            return _fieldOrderInfos.ToList();
        }

        /// <summary>
        /// Gets or sets the sort order for the given field name. If the field name has not been set it defaults to <see cref="SortOrder.ASCENDING"/>
        /// </summary>
        public SortOrder this[string fieldName]
        {
            get
            {
                // The name match here is exact and case-sensitive, unlike the case-insensitive
                // duplicate check in SetFieldSortOrders. For example, with "Name" stored,
                // this["name"] finds nothing and returns ASCENDING.
                FieldOrderInfo fieldOrder = _fieldOrderInfos.Find(a => a.FieldName == fieldName);
                return fieldOrder != null ? fieldOrder.SortOrder : SortOrder.ASCENDING;
            }
            set
            {
                // An undefined enum value throws even when the field name is not in the list. A
                // valid value for an unknown field is silently ignored.
                if (!Enum.IsDefined(typeof(SortOrder), value))
                {
                    throw new InvalidEnumArgumentException(nameof(value), (int)value, typeof(SortOrder));
                }

                FieldOrderInfo fieldOrderInfo = _fieldOrderInfos.Find(a => a.FieldName == fieldName);
                if (fieldOrderInfo != null)
                {
                    fieldOrderInfo.SortOrder = value;
                }
            }
        }

        public SpatialSortOrder SpatialSortMethod
        {
            get
            {
                // Only the first geometry entry is read or written, even if several were added.
                SpatialFieldOrderInfo spatialFieldOrder = _fieldOrderInfos.OfType<SpatialFieldOrderInfo>().FirstOrDefault();
                return spatialFieldOrder != null ? spatialFieldOrder.SortMethod : SpatialSortOrder.NONE;
            }
            set
            {
                if (!Enum.IsDefined(typeof(SpatialSortOrder), value))
                {
                    throw new InvalidEnumArgumentException(nameof(value), (int)value, typeof(SpatialSortOrder));
                }

                SpatialFieldOrderInfo spatialFieldOrder = _fieldOrderInfos.OfType<SpatialFieldOrderInfo>().FirstOrDefault();
                if (spatialFieldOrder != null)
                {
                    spatialFieldOrder.SortMethod = value;
                }
            }
        }

        public void Clear()
        {
            _fieldOrderInfos.Clear();
        }

        /// <summary>
        /// Fields are accepted only when they exist and are editable. The method is virtual, so a
        /// subclass can change which fields qualify.
        /// </summary>
        internal virtual bool DoesTableContainColumnForField(Field field)
        {
            return field != null && field.IsEditable;
        }
    }
}
