/*
 * Wraps an annotation layer, inheriting all visibility, editability and geometry behavior from
 * BasicFeatureLayerItem.
 */
using Mapping = ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

internal sealed class AnnotationLayerItem : BasicFeatureLayerItem,
    IAnnotationLayerItem,
    IEditableItem,
    IFeatureItem
{
    internal AnnotationLayerItem(Mapping.AnnotationLayer layer) : base(layer)
    {
    }
}
