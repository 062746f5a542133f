/*
 * Picks feature layers from the active map whose shape type belongs to a configured set of
 * geometry types. GetCandidates supplies the layers and Accept filters each one through
 * IsAllowedType.
 */
using ArcGIS.Desktop.Mapping;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class GeometryLayerSelector : MapMemberResolver<FeatureLayer, IFeatureDataLayer>
    {
        /// <summary>
        /// Duplicates in the constructor argument collapse here. A null or empty argument leaves
        /// the set empty, which IsAllowedType treats as allowing every type.
        /// </summary>
        private readonly HashSet<GeometryType> supportedShapes = new HashSet<GeometryType>();
        private readonly IReadOnlyList<GeometryType> notSupportedShapes = new[]
        {
            GeometryType.Unknown,
            GeometryType.Null,
            GeometryType.Bizzare
        };

        public GeometryLayerSelector(IEnumerable<GeometryType> supportedShapes)
        {
            if (supportedShapes is not null)
            {
                foreach (GeometryType shape in supportedShapes)
                {
                    this.supportedShapes.Add(shape);
                }
            }
        }

        public override IEnumerable<FeatureLayer> GetCandidates()
        {
            // With no active map view, or a view without a map, there are no candidates.
            MapView activeMapView = MapView.Active;
            Map map = activeMapView?.Map;
            if (map is null)
            {
                return Enumerable.Empty<FeatureLayer>();
            }

            // The flattened list includes layers nested in group layers, and layers with a broken
            // connection are dropped.
            return map.GetLayersAsFlattenedList().OfType<FeatureLayer>().Where(a => a.ConnectionStatus != ConnectionStatus.Broken);
        }

        protected override bool Accept(FeatureLayer localDataset)
        {
            // The layer's shape type is converted to GeometryType before the set lookup.
            return IsAllowedType(localDataset.ShapeType.ToGeometryType());
        }

        public bool IsAllowedType(GeometryType shapeType)
        {
            return supportedShapes.Count == 0 || supportedShapes.Contains(shapeType);
        }
    }
}
