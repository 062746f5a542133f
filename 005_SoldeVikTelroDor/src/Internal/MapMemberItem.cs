/*
 * Root of the item wrappers: it holds one MapMember, reads its name and connection state from it,
 * and supplies not-visible, not-editable, unknown-geometry defaults for subclasses to override.
 */
using System.Diagnostics.CodeAnalysis;
using SoldeVik.TelroDor.Objects.Geometry;
using Mapping = ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

[SuppressMessage("ReSharper", "HeuristicallyUnreachableCode")]
[SuppressMessage("ReSharper", "MergeSequentialPatterns")]
[SuppressMessage("ReSharper", "ArrangeModifiersOrder")]
[SuppressMessage("ReSharper", "ArrangeRedundantParentheses")]
internal abstract class MapMemberItem : IFeatureItem
{
    /// <summary>
    /// Tag returns the same wrapped member as a plain object.
    /// </summary>
    private readonly object? _tag;
    private readonly Mapping.MapMember _mapMember;

    internal MapMemberItem(Mapping.MapMember mapMember)
    {
        _tag = mapMember;
        _mapMember = mapMember;
    }

    public string Name => _mapMember.Name;
    
    public virtual GeometryType GeometryType => GeometryType.Unknown;

    public virtual bool IsVisible => false;

    public virtual bool IsEditable => false;

    /// <summary>
    /// Only a Broken connection status makes an item invalid, and every other status counts as
    /// valid.
    /// </summary>
    public virtual bool IsValid => _mapMember.ConnectionStatus is not Mapping.ConnectionStatus.Broken;

    public object? Tag => _tag;

    internal Mapping.MapMember MapMember => _mapMember;

    /// <summary>
    /// Equality and hashing follow the wrapped member, so two wrappers of one member match, even
    /// across subclasses that do not override this.
    /// </summary>
    public override bool Equals(object? obj)
    {
        return obj is MapMemberItem that
            && MapMember.Equals(that._mapMember);
    }

    public override int GetHashCode()
    {
        return _mapMember.GetHashCode();
    }
}
