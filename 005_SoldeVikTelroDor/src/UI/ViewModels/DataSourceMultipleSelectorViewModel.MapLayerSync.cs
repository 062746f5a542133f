using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels {
    /// <summary>
    /// The DataSourceMultipleSelectorViewModel class is used to handle multiple data sources. It inherits ParameterPageViewModel
    /// and implements the IHistoryViewModel interface. The viewModel has a collections of SingleDataSourceViewModels.
    /// </summary>
    public sealed partial class DataSourceMultipleSelectorViewModel : ParameterPageViewModel, IHistoryViewModel {
        /// <summary>
        /// Marks the layers of the current map as selected when they belong to one of the data sources.
        /// </summary>
        /// <param name="param">
        /// The source of the change.
        /// </param>
        public async Task OnDataSourceChanged(DataSourceChangedByType param) {
            if (CurrentTocMapView is not { } tocMapView) {
                return;
            }

            var dataSourceNames = DataSources.Select(sdsvm => sdsvm.DataSource).OfType<IFeatureSource>()
                .Select(ds => ds.Model.Name.ToString()).ToHashSet();
            var data = (await tocMapView.BuildTocModelAsync()).Where(element => !element.Item.IsGroup);
            foreach (var element in data) {
                if (element.Item is ILayer layer) {
                    var name = layer.Name.ToString();
                    await element.SetSelectedAsync(dataSourceNames.Contains(name), true);
                }
            }
        }

        /// <summary>
        /// Synchronizes the data sources with the layers selected in the current map.
        /// </summary>
        public async Task UpdateLayersVisibilityAsync() {
            if (CurrentTocMapView is not { } tocMapView) {
                return;
            }

            var data = await tocMapView.BuildTocModelAsync();
            var layerNames = new HashSet<string>(data.Count);
            var selectedLayers = new List<IMapNode>(data.Count);
            var selectedNames = new HashSet<string>(data.Count);
            foreach (var element in data) {
                if (element.Item is not ILayer layer || element.Item.IsGroup) {
                    continue;
                }

                var name = layer.Name.ToString();
                layerNames.Add(name);
                if (await element.IsSelected.ValueAsync == true) {
                    selectedLayers.Add(element.Item);
                    selectedNames.Add(name);
                }
            }

            foreach (var dataSource in DataSources.ToList()) {
                if (dataSource.DataSource is IFeatureSource featureSource) {
                    var name = featureSource.Model.Name.ToString();
                    if (layerNames.Contains(name) && !selectedNames.Contains(name)) {
                        RemoveDataSource(dataSource);
                    }
                }
            }

            await ReplaceSelectionAsync(selectedLayers.OfType<ILayer>().ToList());
            await UpdateItemCountAsync();
            RaiseDataSourceChanged(DataSourceChangedByType.MapContent);
        }

        /// <summary>
        /// Async updates the layers of all custom data sources.
        /// </summary>
        private async Task UpdateCustomDataSourceLayers() {
            var dataSources = DataSources.ToArray();
            foreach (var dataSource in dataSources) {
                var name = await Geoprocessing.GetLayerName(dataSource.DataSource);
                RefreshLayer(name);
                dataSource.SetLayer(CreateLayer(name));
            }
        }
    }
}
