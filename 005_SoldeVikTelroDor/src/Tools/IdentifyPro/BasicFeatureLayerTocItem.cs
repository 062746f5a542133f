/*
 * Serves feature-style layers. Selectability, editability and geometry kind are read from the
 * layer on every access. Attachment support is checked once, when the entry is built.
 */
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Tools.IdentifyPro
{
    /// <summary>
    /// A feature layer in the TOC. This is basically the same as a <see cref="XFeatureLayer" /> but used for IdentifyPro.
    /// </summary>
    public abstract class BasicFeatureLayerTocItem : LayerTocItem
    {
        private readonly BasicFeatureLayer _layer;

        internal BasicFeatureLayerTocItem(BasicFeatureLayer layer) : base(layer)
        {
            _layer = layer;
            SupportsAttachments = XFeatureLayer.DatasetSupportsAttachments(layer);
        }

        /// <summary>
        /// Hides the base property with a narrower type. Base Equals still reads the base property,
        /// which holds this same layer.
        /// </summary>
        internal new BasicFeatureLayer UnderlyingObject => _layer;

        /// <inheritdoc />
        public override bool IsSelectable => _layer.XGetSelectable();

        /// <inheritdoc />
        public override bool IsEditable => _layer.XGetEditable();

        /// <inheritdoc />
        public override GeometryType GeometryType => _layer.XGetShapeType().XFromAGPGeometryType();
    }
}
