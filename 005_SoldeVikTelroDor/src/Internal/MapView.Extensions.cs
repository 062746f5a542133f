/*
 * Wraps an ArcGIS Pro MapView as IMapContext. The constructor builds the map model and captures
 * the two layer arrays once, while camera scale and extent are recomputed on each read. ToMapView
 * gets the MapView back from any IMapHolder. MapScale, ViewExtent and RasterLayerArray are aliases
 * of CameraScale, SpatialReference and StandaloneTables.
 */
using System.Linq;
using SoldeVik.TelroDor.Internal;
#pragma warning disable CA1822
// ReSharper disable once CheckNamespace
namespace SoldeVik.TelroDor.Internal;

internal static class MapViewExtensions
{
    public static IMapContext ToMapViewModel(this ArcGIS.Desktop.Mapping.MapView mapView) => new MapViewModel(mapView);
    public static ArcGIS.Desktop.Mapping.MapView ToMapView(this IMapHolder holder) => EnvelopeExtractor.cgqk<ArcGIS.Desktop.Mapping.MapView>(holder);

    internal class MapViewModel : ValueHolder<ArcGIS.Desktop.Mapping.MapView>, IMapContext, IMapHolder, IEntity
    {
        private readonly ArcGIS.Desktop.Mapping.MapView mapView;
        private readonly IMap map;
        private readonly ISpatialLayer[] selectedLayers;
        private readonly IRasterLayer[] standaloneTables;

        public MapViewModel(ArcGIS.Desktop.Mapping.MapView mapView) : base(mapView)
        {
            // This must be assigned before the helpers below run, because GetSelectedLayers and
            // GetStandaloneTables read this field.
            this.mapView = mapView;
            map = MapModelFactory.fawm(MapViewSpatialReference.dqyk(mapView));
            // These snapshots are never refreshed, so layers changed after construction are not
            // reflected.
            selectedLayers = GetSelectedLayers();
            standaloneTables = GetStandaloneTables();
        }

        public IMap Map => map;
        /// <summary>
        /// A null camera yields NaN rather than throwing. Callers must test with double.IsNaN,
        /// because NaN compares unequal to everything.
        /// </summary>
        public double CameraScale => CameraFactory.dzuw(mapView) is { } camera ? CameraScaleCalculator.faws(camera) : double.NaN;
        public IEnvelope SpatialReference => EnvelopeJsonSerializer.ejwg(SelfHolder0642.duny(mapView));
        public ISpatialLayer[] SelectedLayers => selectedLayers;
        public IRasterLayer[] StandaloneTables => standaloneTables;
        public double MapScale => CameraScale;
        public IEnvelope ViewExtent => SpatialReference;
        public IRasterLayer[] RasterLayerArray => StandaloneTables;

        #region Private methods

        private ISpatialLayer[] GetSelectedLayers()
        {
            // Every member is converted with ToLayer<ISpatialLayer>, and an empty source gives an
            // empty array.
            return MapLayerSource.drva(mapView).Select(MapMemberExtensions.ToLayer<ISpatialLayer>).ToArray();
        }

        private IRasterLayer[] GetStandaloneTables()
        {
            return SelfHolder0682.duog(mapView).Select(MapMemberExtensions.ToLayer<IRasterLayer>).ToArray();
        }

        #endregion
    }
}
