/*
 * Base for feature-backed layer wrappers that keeps the typed layer and answers visibility,
 * editability and geometry type from it, replacing the MapMemberItem defaults of not visible, not
 * editable and unknown geometry.
 */
using System.Diagnostics.CodeAnalysis;
using SoldeVik.TelroDor.Objects.Geometry;
using Mapping = ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

[SuppressMessage("ReSharper", "RedundantExtendsListEntry", Justification = "Come on, we're organizing.")]
[SuppressMessage("ReSharper", "HeuristicallyUnreachableCode")]
internal abstract class BasicFeatureLayerItem : LayerItemBase,
    IEditableItem,
    IFeatureItem
{
    private readonly Mapping.BasicFeatureLayer? _featureLayer;
 
    internal BasicFeatureLayerItem(Mapping.BasicFeatureLayer featureLayer) : base(featureLayer)
    {
        _featureLayer = featureLayer;
    }

    /// <summary>
    /// The null-forgiving access holds because the constructor always stores its non-null argument.
    /// </summary>
    internal Mapping.BasicFeatureLayer FeatureLayer => _featureLayer!;

    public override bool IsVisible => FeatureLayer.IsVisible;

    public override bool IsEditable => FeatureLayer.IsEditable;

    public override GeometryType GeometryType => FeatureLayer.ShapeType.ToGeometryType();
}
