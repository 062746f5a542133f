/*
 * Runs the compare-rasters and compare-tables commands of the catalog view model. Each one checks
 * that statistics are available, records a start, takes the paths of the two compared items and
 * awaits the matching compare dialog. It passes a command table whose view-settings entry
 * refreshes the current panel. Any exception is logged, and the end is always recorded with false.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Dialogs;
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common.Options;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.UI.ViewModels.SmartCatalog
{
    public sealed partial class TotalCatalogViewModel: BaseViewModel, ITotalCatalogViewModel, IAvailabilityChecker, IHelp
    {
        #region private
        private async void RefreshCurrentPanel()
        {
            await CurrentPanel.RefreshAsync();
        }

        private async Task CompareRastersAsync(object parameter)
        {
			// This returns before the try block, so neither a start nor an end is recorded when
			// statistics are unavailable.
			if (!IsStatisticsAvailable()) return;
			try
            {
				SingletonHolder2255.RecordStart(StatisticsName, StatisticsPropertyType.CompareRasters);
                var comparedItems = GetComparedItems();
                // Both paths stay empty when no pair comes back, but an item that is null inside
                // the pair yields a null path through the null-conditional.
                string firstPath = string.Empty, secondPath = string.Empty;
                if (comparedItems is { })
                {
                    firstPath = comparedItems.Item1?.FullPath;
                    secondPath = comparedItems.Item2?.FullPath;
                }

                // The callback is async void so that it can be stored as an Action<object> value.
                var commands = new Dictionary<string, Action<object>>
                {
                    { StringConstants.VIEW_SETTINGS, ApplyFilterAsync },
                };

                await CompareRastersViewModel.ShowAsync(firstPath, secondPath, commands);
            }
            catch (Exception ex)
			{
				SingletonHolder0275.LogException(ex);
			}
			finally
			{
				// This runs after success or a logged exception alike, so every start past the
				// availability check gets a matching end.
				SingletonHolder2265.RecordEnd(StatisticsName, false);
			}
        }

        private async void ApplyFilterAsync(object parameter)
        {
            await CurrentPanel.RefreshAsync();
        }

		private async Task CompareTablesAsync(object parameter)
		{
			// This follows the same flow as the raster comparison and differs only in the
			// statistics type, the callback and the dialog.
			if (!IsStatisticsAvailable()) return;
			try
			{
				SingletonHolder2255.RecordStart(StatisticsName, StatisticsPropertyType.CompareTables);
				var comparedItems = GetComparedItems();
				string firstPath = string.Empty, secondPath = string.Empty;
				if (comparedItems is { })
				{
					firstPath = comparedItems.Item1?.FullPath;
					secondPath = comparedItems.Item2?.FullPath;
				}

				var commands = new Dictionary<string, Action<object>>
				{
					{ StringConstants.VIEW_SETTINGS, ReloadStatisticsAsync },
				};

				await CompareTablesViewModel.ShowAsync(firstPath, secondPath, commands);
			}
			catch (Exception ex)
			{
				SingletonHolder0275.LogException(ex);
			}
			finally
			{
				SingletonHolder2265.RecordEnd(StatisticsName, false);
			}
		}

        private async void ReloadStatisticsAsync(object parameter)
        {
            await CurrentPanel.RefreshAsync();
        }

        private async Task CopyAsync(object parameter)
        {
            // The parameter is ignored.
            await CopySelectedItemsAsync();
        }

		#endregion
	}
}
