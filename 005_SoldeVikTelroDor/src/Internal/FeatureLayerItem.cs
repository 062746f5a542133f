/*
 * Wraps a feature layer with no members of its own; visibility, editability and geometry type are
 * answered by BasicFeatureLayerItem.
 */
using System.Diagnostics.CodeAnalysis;
using Mapping = ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

[SuppressMessage("ReSharper", "HeuristicallyUnreachableCode")]
internal sealed class FeatureLayerItem : BasicFeatureLayerItem,
    IFeatureLayerItem,
    IEditableItem,
    IFeatureItem
{
    internal FeatureLayerItem(Mapping.FeatureLayer featureLayer) : base(featureLayer)
    {
    }
}
