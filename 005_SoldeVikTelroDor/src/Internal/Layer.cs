/*
 * Wraps ArcGIS Pro map members, meaning layers and standalone tables, as items that report name,
 * validity, visibility, editability, geometry type and metadata. The base class returns defaults:
 * not visible, not editable and unknown geometry. Feature-layer and table subclasses override
 * these from the wrapped object. Constructors set the selected flag once from the member's
 * metadata support. Equality follows the wrapped map member.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;

using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;


namespace SoldeVik.TelroDor.Internal {
    public abstract class MapMemberItem2 : ITableItem, IFeatureItem {
        private readonly MapMember Mm;
        private bool isSelected;
        private readonly object tag;

        internal MapMemberItem2(MapMember mapMember) {
            // Tag holds the same object as MapMember, typed as object.
            tag = mapMember;
            Mm = mapMember;
        }

        internal MapMember MapMember => Mm;
        public string Name => Mm.Name;

        /// <summary>
        /// A member counts as valid unless its connection status is Broken. Every other status
        /// passes.
        /// </summary>
        public virtual bool IsValid => Mm.ConnectionStatus != ConnectionStatus.Broken;
        public virtual bool IsVisible => false;
        public virtual bool IsEditable => false;
        /// <summary>
        /// IsReadOnly is derived from the virtual IsEditable, so a subclass overrides only
        /// IsEditable.
        /// </summary>
        public bool IsReadOnly => !IsEditable;
        public virtual Objects.Geometry.GeometryType GeometryType => Objects.Geometry.GeometryType.Unknown;
        public bool IsSelected { get => isSelected; protected set => isSelected = value; }
        /// <summary>
        /// Runs on the QueuedTask worker. If a key repeats in the returned pairs, ToDictionary
        /// throws.
        /// </summary>
        public Task<IReadOnlyDictionary<string, string>> GetMetadataAsync() =>
            QueuedTask.Run<IReadOnlyDictionary<string, string>>(() => Mm.GetMxDictionary().ToDictionary(t => t.Item1, t => t.Item2));

        public object Tag => tag;

        /// <summary>
        /// Equality and hash code delegate to the wrapped map member, so two wrappers for the same
        /// member are equal.
        /// </summary>
        public override bool Equals(object obj) => obj is MapMemberItem2 other
            && Mm.Equals(other.Mm);

        public override int GetHashCode() => Mm.GetHashCode();
    }

    public abstract class LayerItem : MapMemberItem2 {
        internal LayerItem(ArcGIS.Desktop.Mapping.Layer layer) : base(layer) { }
    }

    public abstract class BasicFeatureLayerItem2 : LayerItem, IEditableItem, IFeatureItem {
        private readonly ArcGIS.Desktop.Mapping.BasicFeatureLayer Fl;

        internal BasicFeatureLayerItem2(ArcGIS.Desktop.Mapping.BasicFeatureLayer featureLayer) : base(featureLayer) {
            Fl = featureLayer;
            // Selected state is fixed here from SupportsMetadata and is not updated later.
            IsSelected = featureLayer.SupportsMetadata;
        }

        internal ArcGIS.Desktop.Mapping.BasicFeatureLayer BasicFeatureLayer => Fl;
        public override bool IsVisible => Fl.IsVisible;
        public override bool IsEditable => Fl.IsEditable;
        /// <summary>
        /// Geometry type is recomputed from the layer's shape type on every read, unlike
        /// FeatureClassItem, which caches it.
        /// </summary>
        public override Objects.Geometry.GeometryType GeometryType => Fl.ShapeType.ToGeometryType();
    }

    /// <summary>
    /// The three sealed layer items add no members, only interface declarations, so callers can
    /// tell feature, annotation and dimension layers apart by type.
    /// </summary>
    internal sealed class FeatureLayerItem2 : BasicFeatureLayerItem2, IFeatureLayerItem, IEditableItem, IFeatureItem {
        internal FeatureLayerItem2(ArcGIS.Desktop.Mapping.FeatureLayer featureLayer) : base(featureLayer) { }
    }
    internal sealed class AnnotationLayerItem2 : BasicFeatureLayerItem2, IAnnotationLayerItem, IEditableItem, IFeatureItem {
        internal AnnotationLayerItem2(ArcGIS.Desktop.Mapping.AnnotationLayer featureLayer) : base(featureLayer) { }
    }
    internal sealed class DimensionLayerItem2 : BasicFeatureLayerItem2, IDimensionLayerItem, IEditableItem, IFeatureItem {
        internal DimensionLayerItem2(ArcGIS.Desktop.Mapping.DimensionLayer featureLayer) : base(featureLayer) { }
    }

    public sealed class StandaloneTableItem2 : MapMemberItem2, IStandaloneItem, IEditableItem, IFeatureItem {
        private readonly ArcGIS.Desktop.Mapping.StandaloneTable Tb;

        internal StandaloneTableItem2(ArcGIS.Desktop.Mapping.StandaloneTable table) : base(table) {
            Tb = table;
            IsSelected = table.SupportsMetadata;
        }

        internal ArcGIS.Desktop.Mapping.StandaloneTable StandaloneTable => Tb;
        /// <summary>
        /// A table's visibility comes from StandaloneTableFlags, not from a property of the table
        /// itself.
        /// </summary>
        public override bool IsVisible => StandaloneTableFlags.IsVisible(Tb);
        public override bool IsEditable => Tb.IsEditable;

        /// <summary>
        /// Compares and hashes by the wrapped table. The table is also the base map member, so this
        /// matches the base rule except that it requires the other item to be a table item too.
        /// </summary>
        public override bool Equals(object obj) => obj is StandaloneTableItem2 other
            && Tb.Equals(other.Tb);

        public override int GetHashCode() => Tb.GetHashCode();
    }
}
