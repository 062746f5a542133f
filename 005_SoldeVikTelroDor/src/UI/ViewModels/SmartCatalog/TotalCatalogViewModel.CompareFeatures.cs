/*
 * Runs the catalog commands of the total catalog view: adding a folder connection, comparing the
 * two selected files or features, and checking the geometry of selected items. Each command
 * returns at once if CheckAvailability fails. Otherwise it records a statistics start, awaits a
 * CatalogTools call, logs any exception through GeneralException, and records the statistics end
 * in a finally block. The compare and check commands also give CatalogTools a dictionary that maps
 * the ConfirmToolRun property name to a callback in this class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Desktop.Core;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.Common.Options;

namespace SoldeVik.TelroDor.UI.ViewModels.SmartCatalog;

/// <summary>
/// ViewModel class providing data and commands for the total catalog view.
/// </summary>
public sealed partial class TotalCatalogViewModel : BaseViewModel, ITotalCatalogViewModel, IAvailabilityChecker, IHelp
{
    #region Methods

    /// <summary>
    /// Adds a folder connection to the current project.
    /// </summary>
    private async Task AddFolderConnection()
    {
        // Returning here skips RecordStart, so a failed availability check writes no statistics
        // entry.
        if (!CheckAvailability())
            return;

        try
        {
            StatisticsService.RecordStart(this.StatisticsName, StatisticsPropertyType.AddFolderConnection);

            await CatalogTools.AddFolderConnectionAsync(Project.Current);
        }
        catch (Exception genericException)
        {
            // The exception is logged and not rethrown, so whoever awaits this command never sees
            // it.
            GeneralException.LogException(genericException);
        }
        finally
        {
            // This runs after both success and failure, so it closes the entry that RecordStart
            // opened.
            StatisticsService.RecordEnd(this.StatisticsName, false);
        }
    }

    /// <summary>
    /// Compares the two selected files.
    /// </summary>
    private async Task CompareFiles()
    {
        if (!CheckAvailability())
            return;

        try
        {
            StatisticsService.RecordStart(this.StatisticsName, StatisticsPropertyType.CompareFiles);

            // These empty defaults remain when no pair is selected. If the pair exists but one
            // item is null, the ?. operator sets that name to null instead.
            string currentName = string.Empty;
            string referenceName = string.Empty;

            // Item1 becomes the current side and Item2 the reference side of the comparison.
            Tuple<ItemViewModel, ItemViewModel>? pair = GetSelectedItemPair();

            if (pair != null)
            {
                currentName = pair.Item1?.Name;
                referenceName = pair.Item2?.Name;
            }

            // This maps the ConfirmToolRun property name to the callback handed to the file
            // comparison tool, which here is SelectLayerAsync.
            var properties = new Dictionary<string, Action<object>>
            {
                {nameof(AsyncToolProperties.ConfirmToolRun), SelectLayerAsync }
            };

            await CatalogTools.CompareFilesAsync(currentName, referenceName, properties);
        }
        catch (Exception genericException)
        {
            GeneralException.LogException(genericException);
        }
        finally
        {
            StatisticsService.RecordEnd(this.StatisticsName, false);
        }
    }

    /// <summary>
    /// Compares the two selected features.
    /// </summary>
    private async Task CompareFeatures()
    {
        if (!CheckAvailability())
            return;

        try
        {
            StatisticsService.RecordStart(this.StatisticsName, StatisticsPropertyType.CompareFeatures);

            string currentName = string.Empty;
            string referenceName = string.Empty;

            Tuple<ItemViewModel, ItemViewModel>? pair = GetSelectedItemPair();

            if (pair != null)
            {
                currentName = pair.Item1?.Name;
                referenceName = pair.Item2?.Name;
            }

            // This has the same shape as in CompareFiles, but the callback is RefreshPagesAsync,
            // which reloads CatalogData.
            var properties = new Dictionary<string, Action<object>>
            {
                {nameof(AsyncToolProperties.ConfirmToolRun), RefreshPagesAsync }
            };

            await CatalogTools.CompareFeaturesAsync(currentName, referenceName, properties);
        }
        catch (Exception genericException)
        {
            GeneralException.LogException(genericException);
        }
        finally
        {
            StatisticsService.RecordEnd(this.StatisticsName, false);
        }
    }

    /// <summary>
    /// Checks the geometry of the selected items.
    /// </summary>
    private async Task CheckGeometry()
    {
        if (!CheckAvailability())
            return;

        try
        {
            // This takes the path of every selected catalog item, so an empty selection gives an
            // empty array.
            var files = CatalogData.GetSelected().Select(x => x.Path).ToArray();
            if (files.Length < 1)
            {
                // With nothing selected, the geometry tool is never called.
                return;
            }

            StatisticsService.RecordStart(this.StatisticsName, StatisticsPropertyType.CheckGeometry);

            // ClearSelectionAsync is registered as the ConfirmToolRun callback for the geometry
            // check.
            var properties = new Dictionary<string, Action<object>>
            {
                {nameof(AsyncToolProperties.ConfirmToolRun), ClearSelectionAsync }
            };

            await CatalogTools.CheckGeometryAsync(files, properties);
        }
        catch (Exception genericException)
        {
            GeneralException.LogException(genericException);
        }
        finally
        {
            StatisticsService.RecordEnd(this.StatisticsName, false);
        }
    }

    /// <summary>
    /// Refreshes the catalog data.
    /// </summary>
    /// <param name="parameter">
    /// Any input parameter.
    /// </param>
    private async void RefreshPagesAsync(object? parameter)
    {
        // The parameter is ignored. The method is async void so that it fits the Action<object>
        // slot in the properties dictionary.
        await CatalogData.RefreshAsync();
    }

    /// <summary>
    /// Refreshes the catalog data.
    /// </summary>
    /// <param name="parameter">
    /// Any input parameter.
    /// </param>
    private async void SelectLayerAsync(object? parameter)
    {
        // This ignores the parameter and only refreshes CatalogData, the same work
        // RefreshPagesAsync does.
        await CatalogData.RefreshAsync();
    }

    #endregion
}
