/*
 * Wraps a standalone table directly on MapMemberItem, taking visibility and editability from the
 * table while geometry type stays unknown.
 */
using Mapping = ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

internal sealed class StandaloneTableItem : MapMemberItem,
    IStandaloneItem,
    IEditableItem,
    IFeatureItem
{
    private readonly Mapping.StandaloneTable _standaloneTable;

    internal StandaloneTableItem(Mapping.StandaloneTable standaloneTable) : base(standaloneTable)
    {
        _standaloneTable = standaloneTable;
    }

    internal Mapping.StandaloneTable StandaloneTable => _standaloneTable;

    public override bool IsVisible => StandaloneTable.IsVisible;

    public override bool IsEditable => StandaloneTable.IsEditable;

    /// <summary>
    /// Matches only another StandaloneTableItem whose table is equal, and the hash comes from the
    /// same table, so hashing stays consistent with this check.
    /// </summary>
    public override bool Equals(object? obj)
    {
        return obj is StandaloneTableItem that
               && StandaloneTable.Equals(that.StandaloneTable);
    }

    public override int GetHashCode()
    {
        return StandaloneTable.GetHashCode();
    }
}
