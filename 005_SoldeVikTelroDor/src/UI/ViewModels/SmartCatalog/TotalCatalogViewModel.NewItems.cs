/*
 * Three command handlers each check the selection, record a statistics start, wrap the selected
 * items and await an ArcGIS geoprocessing run that creates a feature class, a file geodatabase or
 * a table. Each run is given a callback under the "--return_value=" key; every callback ignores
 * its argument and only awaits RefreshItemsAsync. Exceptions are logged, and a statistics end is
 * recorded in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.SmartCatalog;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common.Options;

namespace SoldeVik.TelroDor.UI.ViewModels.SmartCatalog;

public sealed partial class TotalCatalogViewModel : BaseViewModel, ITotalCatalogViewModel, IAvailabilityChecker, IHelp
{
    private async Task NewFeatureClassButtonExecute(object? commandParameter)
    {
        // Returning before the try means an invalid selection records neither a start nor an end
        // statistic.
        if (!ItemsValid())
            return;

        try
        {
            SingletonHolder2255.RecordStart(StatisticsName, StatisticsPropertyType.NewFC);

            var itemWrapper = ItemTemplateUtils.CreateItemWrapper(SelectedItems);

            // The dictionary value must be an Action<object>, so the callback is async void and
            // its caller cannot await the refresh it starts.
            var gpParameters = new Dictionary<string, Action<object>>
            {
                { "--return_value=", SaveCatalogAsync }
            };

            // Parent nodes are dropped and only items whose path passes the ArcGIS Pro candidate
            // check contribute a model name; if none qualify, an empty array is still passed on.
            var itemNames = SelectedItems.Where(x => x is not ParentItemViewModel)
                             .Where(x => IsArcGisProCandidateFeatureClassPredicate(ItemTemplateUtils.GetItemPath(x)))
                             .Select(x => Utils.GetModelName(x)).ToArray();

            var task = ArcGisUtils.RunCreateFeatureClassGeoprocessingAsync(itemWrapper.AsCheckoutItem(), string.Empty, itemNames, gpParameters);

            await task;
        }
        catch (Exception ex)
        {
            SingletonHolder0275.LogException(ex);
        }
        finally 
        {
            // Runs after success or a logged exception alike, closing the start recorded at the
            // top of the try.
            SingletonHolder2265.RecordEnd(StatisticsName, false);
        }
    }

    /// <summary>
    /// The value argument is unused; invoking the callback just triggers an item refresh.
    /// </summary>
    private async void SaveCatalogAsync(object value)
    {
        await RefreshItemsAsync();
    }

    private async Task NewFileGdbButtonExecute(object? commandParameter)
    {
        if (!ItemsValid())
            return;

        try
        {
            SingletonHolder2255.RecordStart(StatisticsName, StatisticsPropertyType.NewFGDB);

            var itemWrapper = ItemTemplateUtils.CreateItemWrapper(SelectedItems);

            var gpParameters = new Dictionary<string, Action<object>>
            {
                { "--return_value=", LoadCatalogAsync }
            };

            // Unlike the other two commands, no item names are collected; only the wrapped
            // selection and the callback are passed.
            await ArcGisUtils.RunCreateFileGeodatabaseGeoprocessingAsync(itemWrapper.AsCheckoutItem(), string.Empty, gpParameters);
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

    private async void LoadCatalogAsync(object value)
    {
        await RefreshItemsAsync();
    }

    private async Task NewTableButtonExecute(object? commandParameter)
    {
        if (!ItemsValid())
            return;

        try
        {
            SingletonHolder2255.RecordStart(StatisticsName, StatisticsPropertyType.NewTable);

            var itemWrapper = ItemTemplateUtils.CreateItemWrapper(SelectedItems);

            var gpParameters = new Dictionary<string, Action<object>>
            {
                { "--return_value=", ExportCatalogAsync }
            };

            // Same filter as the feature class command, so both tools receive names for the same
            // set of selected items.
            var itemNames = SelectedItems.Where(x => x is not ParentItemViewModel)
                             .Where(x => IsArcGisProCandidateFeatureClassPredicate(ItemTemplateUtils.GetItemPath(x)))
                             .Select(x => Utils.GetModelName(x)).ToArray();

            var task = ArcGisUtils.RunCreateTableGeoprocessingAsync(itemWrapper.AsCheckoutItem(), string.Empty, itemNames, gpParameters);

            await task;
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

    private async void ExportCatalogAsync(object value)
    {
        await RefreshItemsAsync();
    }
}
