/*
 * Adds no members and only narrows the wrapped member to a Mapping.Layer, which sets layer
 * wrappers apart from StandaloneTableItem, which derives directly from MapMemberItem.
 */
using System.Diagnostics.CodeAnalysis;
using Mapping = ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

[SuppressMessage("ReSharper", "RedundantExtendsListEntry", Justification = "Come on, we're organizing.")]
[SuppressMessage("ReSharper", "ArrangeModifiersOrder")]
[SuppressMessage("ReSharper", "ArrangeRedundantParentheses")]
internal abstract class LayerItemBase : MapMemberItem
{
    internal LayerItemBase(Mapping.Layer layer) : base(layer)
    {
    }
}
