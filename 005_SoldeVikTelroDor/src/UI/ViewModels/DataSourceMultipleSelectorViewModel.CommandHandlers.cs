/*
 * Command handlers for the data source selector page. Each takes its command parameter as an
 * object, casts it to the expected type and awaits one of the class's asynchronous operations:
 * adding or removing a favorite, browsing the catalog, or adding a data source from typed filter
 * text. A parameter of the wrong type is ignored. Only the filter-text handler catches exceptions,
 * and it logs them together with the text.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Framework.Utilities;
using System;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items;
using SoldeVik.TelroDor.Tools.AlignPolygons;
using SoldeVik.TelroDor.Internal;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.UI.ViewModels {
    public sealed partial class DataSourceMultipleSelectorViewModel : ParameterPageViewModel , IHistoryViewModel {
        private async void ApplyTextFilterAsync(object obj) {
            SingleDataSourceViewModel vm = obj as SingleDataSourceViewModel;

            if ( vm != null ) {
                await AddToFavoritesAsync(vm);
            }
        }

        private async void dataSourceSelector_FilterTextDebouncedChanged(object obj) {
            string filterText = obj as string;
            try {
                // The change notification and item count refresh run only when a source was
                // actually added.
                if ( await TryAddDataSourceAsync(filterText) ) {
                    RaiseDataSourceChanged(DataSourceChangedByType.Keyboard);
                    await UpdateItemCountAsync();
                }
            } catch ( Exception ex ) {
                // A null filter text is replaced by a fallback string so the log message can still
                // be joined.
                SingletonHolder0384.LogError(ex , SingletonHolder1305.Join2(StringResourceDecoder.Decrypt("" , 60351) , filterText ?? StringResourceDecoder.Decrypt("" , 61776) , StringResourceDecoder.Decrypt("" , 57563)));
            }
        }

        private async void RefreshDataSourcesAsync(object obj) {
            await BrowseCatalogAsync();
        }

        private async void ProcessSingleSourceAsync(object obj) {
            SingleDataSourceViewModel vm = obj as SingleDataSourceViewModel;

            if ( vm != null ) {
                await RemoveFromFavoritesAsync(vm);
            }
        }

        public async Task<bool> InitializeAsync() {
            // Reports success only if the data source holds entries once initialization has
            // finished.
            await Initialize(); return !this.dataSource.IsEmpty;
        }
    }
}
