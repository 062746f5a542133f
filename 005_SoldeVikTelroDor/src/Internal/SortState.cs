/*
 * Holds the settings for a sort run: a where clause and a sort collection fixed at construction,
 * since its setter is private.
 */
#nullable disable
namespace SoldeVik.TelroDor.Internal;

using System.Linq;
using SoldeVik.TelroDor.Objects.Data;

internal sealed class SortState : FeatureSourceInfo
{
    private FieldSortCollection _sortCollection;

    public FieldSortCollection SortCollection {
        get => _sortCollection;
        private set => _sortCollection = value;
    }

    // The where clause of the rows to sort (null: all of them).
    public string WhereClause { get; set; }

    public SortState()
    {
        SortCollection = new SortableFieldCollection();
    }

    internal sealed class SortableFieldCollection : FieldSortCollection
    {
        /// <summary>
        /// This filter accepts OID and Geometry directly, then any type in
        /// FieldTypeHelper.SortableTypes, so geometry fields can become spatial specifications.
        /// </summary>
        internal override bool IsFieldSortable(IFieldDefinition field)
        {
            FieldType fieldType = field.FieldType;
            if (fieldType == FieldType.OID) {
                return true;
            }

            if (fieldType == FieldType.Geometry) {
                return true;
            }

            return FieldTypeHelper.SortableTypes.Contains(fieldType);
        }
    }
}
