/*
 * Wraps a host map view in the add-in's IMapView interface. ObtainProxy is the entry point: it
 * builds the nested adapter, whose constructor binds each exposed value to a delegate that reads
 * the stored view and converts the result through the matching ObtainProxy or AsTask helper.
 */
using System.Linq;
using System.Threading.Tasks;

using ArcGIS.Desktop.Mapping;

using SoldeVik.Common;
using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Objects {

    using AgpMapView = MapView;
    
    internal static class MapViewProxy {

        public static Task<IMapView> ObtainProxy(this AgpMapView agpMapView) => Task.FromResult<IMapView>(new AgpMapViewProxy(agpMapView));

        private class AgpMapViewProxy : IMapView {

            private readonly AgpMapView _agpMapView;

            public AgpMapViewProxy(AgpMapView agpMapView) {
                _agpMapView = agpMapView;

                // Each delegate reads the view through the field set just above, so the field must
                // be assigned before these values are built.
                Map = AsyncValue.CreateAsyncValue(() => _agpMapView.Map.ObtainProxy());
                Scale = AsyncValue.CreateAsyncValue(() => _agpMapView.Camera.Scale.AsTask());
                CurrentExtent = AsyncValue.CreateAsyncValue(() => _agpMapView.Extent.ObtainProxy());
                SelectedLayers = AsyncValue.CreateAsyncValue(GetSelectedLayers);
                SelectedStandaloneTables = AsyncValue.CreateAsyncValue(GetSelectedStandaloneTables);
            }

            public IAsyncValue<IMap> Map { get; }

            public IAsyncValue<double> Scale { get; }

            public IAsyncValue<IEnvelope> CurrentExtent { get; }

            public IAsyncValue<ILayer[]> SelectedLayers { get; }

            public IAsyncValue<IStandaloneTable[]> SelectedStandaloneTables { get; }

            private Task<ILayer[]> GetSelectedLayers() {
                var agpLayers = _agpMapView.GetSelectedLayers();

                // Task.WhenAll keeps the selection order in the resulting array, and an empty
                // selection yields an empty array.
                return Task.WhenAll(agpLayers.Select(layer => layer.ObtainProxy<ILayer>()));
            }

            private Task<IStandaloneTable[]> GetSelectedStandaloneTables() {
                var agpStandaloneTables = _agpMapView.GetSelectedStandaloneTables();

                return Task.WhenAll(agpStandaloneTables.Select(standaloneTable => standaloneTable.ObtainProxy<IStandaloneTable>()));
            }
        }
    }
}
