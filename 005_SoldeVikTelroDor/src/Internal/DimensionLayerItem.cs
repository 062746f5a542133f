/*
 * Wraps a dimension layer; all visibility, editability and geometry behavior comes from
 * BasicFeatureLayerItem.
 */
using Mapping = ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

internal sealed class DimensionLayerItem : BasicFeatureLayerItem,
    IDimensionLayerItem,
    IEditableItem,
    IFeatureItem
{
    internal DimensionLayerItem(Mapping.DimensionLayer dimensionLayer) : base(dimensionLayer)
    {
    }
}
