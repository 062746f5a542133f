/*
 * Runs the export and refresh commands for the catalog view model's active panel. Each export
 * command does nothing while the view model is busy. Otherwise it records a usage statistic, picks
 * the exportable non-parent items from ActivePanel.AllItems and passes their paths to
 * CatalogExportHelper, along with a callback under StringConstants.CompletedKey. Exceptions are
 * logged, not rethrown. Once past the busy check, the finally block sends a property-value
 * statistic on every path, including the early return when nothing is exportable. The other
 * methods forward to the active panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.Common.Options;


namespace SoldeVik.TelroDor.UI.ViewModels.SmartCatalog
{
    public sealed partial class TotalCatalogViewModel : BaseViewModel, ITotalCatalogViewModel, IAvailabilityChecker, IHelp
    {
        internal async Task ExecuteCommandExportToText()
        {
            if (base.IsBusy)
            {
                return;
            }
            try
            {
                StatisticsTool.GetInstance().SendCustomizableToolUsageMessage(this.StatisticsName, StatisticsPropertyType.ExportToText);
                // The panel is refreshed before AllItems is read, but only for the text export;
                // the Excel and KML exports read AllItems as it stands.
                this.ActivePanel.Refresh();
                // Only the first match is exported to text, and parent entries are skipped even
                // when exportable. If nothing matches, the method returns and the finally block
                // still sends its statistic.
                ItemViewModel itemViewModel = this.ActivePanel.AllItems.FirstOrDefault<ItemViewModel>(x => !(x is ParentItemViewModel) && CatalogItemHelper.IsExportable(x.Item));
                if (itemViewModel == null)
                {
                    return;
                }
                // The single path goes to the text exporter, with OpenCatalogAsync registered
                // under the completed key.
                await CatalogExportHelper.ExportToTextAsync(itemViewModel.Path, new Dictionary<string, Action<object>>
            {
                {
                    StringConstants.CompletedKey,
                    new Action<object>(this.OpenCatalogAsync)
                }
            });
            }
            catch (Exception exception)
            {
                Logger.LogException(exception);
            }
            finally
            {
                StatisticsTool.GetInstance().SendPropertyValueMessage(this.StatisticsName, false, new StatisticsPropertyType[0]);
            }
        }
        internal async Task ExecuteCommandExportToExcel()
        {
            if (base.IsBusy)
            {
                return;
            }
            try
            {
                StatisticsTool.GetInstance().SendCustomizableToolUsageMessage(this.StatisticsName, StatisticsPropertyType.ExportToExcel);
                // Unlike the text export, this collects every matching path. An empty array is
                // still passed to the exporter.
                string[] paths = (from x in this.ActivePanel.AllItems
                      where !(x is ParentItemViewModel)
                      where CatalogItemHelper.IsExportable(x.Item)
                      select x.Path).ToArray<string>();
                // Here the completion callback is ShowCatalogAsync.
                await CatalogExportHelper.ExportToExcelAsync(paths, new Dictionary<string, Action<object>>
            {
                {
                    StringConstants.CompletedKey,
                    new Action<object>(this.ShowCatalogAsync)
                }
            });
            }
            catch (Exception exception)
            {
                Logger.LogException(exception);
            }
            finally
            {
                StatisticsTool.GetInstance().SendPropertyValueMessage(this.StatisticsName, false, new StatisticsPropertyType[0]);
            }
        }
        /// <summary>
        /// As an async void method, exceptions from RefreshItemsAsync are not caught here, and
        /// callers cannot await the refresh.
        /// </summary>
        internal async void ExecuteCommandShowAll()
        {
            await this.ActivePanel.RefreshItemsAsync();
        }
        internal async Task ExecuteCommandExportToKml()
        {
            if (base.IsBusy)
            {
                return;
            }
            try
            {
                StatisticsTool.GetInstance().SendCustomizableToolUsageMessage(this.StatisticsName, StatisticsPropertyType.ExportToKML);
                // Uses the same filter as the Excel export, but completion is wired to
                // SyncItemsAsync.
                string[] paths = (from x in this.ActivePanel.AllItems
                      where !(x is ParentItemViewModel)
                      where CatalogItemHelper.IsExportable(x.Item)
                      select x.Path).ToArray<string>();
                await CatalogExportHelper.ExportToKmlAsync(paths, new Dictionary<string, Action<object>>
            {
                {
                    StringConstants.CompletedKey,
                    new Action<object>(this.SyncItemsAsync)
                }
            });
            }
            catch (Exception exception)
            {
                Logger.LogException(exception);
            }
            finally
            {
                StatisticsTool.GetInstance().SendPropertyValueMessage(this.StatisticsName, false, new StatisticsPropertyType[0]);
            }
        }
        /// <summary>
        /// Like ExecuteCommandShowAll, this only reloads the active panel's items, with no busy
        /// check.
        /// </summary>
        internal async void ExecuteCommandOpenLastOpenedCatalog()
        {
            await this.ActivePanel.RefreshItemsAsync();
        }
        /// <summary>
        /// Unlike the two async void commands, this returns a Task, so callers can await panel
        /// preparation and observe its exceptions.
        /// </summary>
        internal async Task PrepareCatalogAsync()
        {
            await this.ActivePanel.PrepareAsync();
        }
    }
}
