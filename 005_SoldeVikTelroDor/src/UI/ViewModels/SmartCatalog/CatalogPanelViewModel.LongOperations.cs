using System;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.SmartCatalog;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels.SmartCatalog;

public partial class CatalogPanelViewModel : BaseViewModel
{
    #region Operation Management Methods

    /// <summary>
    /// RUns an operatoin in Managed mode. This should be the preferred pattern inside CatalogPanel
    /// </summary>
    /// <param name="operation">The operation to execute</param>
    /// <returns></returns>
    public async Task ExecuteOperationAsync(string name, Func<ICancelTracker, Task> operation)
    {
        if (_longOperationHandler != null)
        {
            // Managed mode - operations are managed by CatalogPanel's LongOperationsHandler
            var op = new Operation
            {
                Name = name,
                Action = operation
            };
            
            await _longOperationHandler.RunOperation(op);
        }
        else
        {

            // Fallback mode - start operation independently
            await operation(null);
        }
    }

    #endregion
    


    #region Background Processing Methods

    /// <summary>
    /// Starts background processing to load additional item data and properties.
    /// </summary>
    private async Task StartBackgroundProcessing()
    {
        if (_catalog == null) return;

        var started = false;
        try
        {
            var selectedItem = GetSelectedItem();
            if (selectedItem == null) return;

            StatisticsManager.StartOperation(StatisticsName, StatisticsPropertyType.Properties);
            started = true;

            // Use the same method as metadata panel to ensure data is loaded
            await BackgroundItemProcessor.ProcessItemAsync(selectedItem.Model);
        }
        catch (Exception ex)
        {
            Log(ex);
        }
        finally
        {
            if (started) StatisticsManager.EndOperation(StatisticsName, false);
        }
    }

    #endregion

    #region Navigation Methods

    /// <summary>
    /// When an item is selected in TreeView. Updates the activePath Path
    /// </summary>
    /// <param name="value">Selected element.</param>
    public async Task OnSelectedItemChanged(ItemWrapper value, bool updateHistory = true, ItemWrapper itemToSelect = null)
    {
        // Only process wrappers if we have a catalog
        if (_catalog == null || value == null) return;

        var path = value.Path;
        if (string.Equals(PathHelpers.Normalize(Path), path, StringComparison.OrdinalIgnoreCase))
        {
            return;
        }

        if (updateHistory)
        {
            _navigationHandler.TrackNavigation(PathHelpers.Normalize(Path), path);
        }

        _panel.Navigate(value);
        _currentPath = PathHelpers.Normalize(Path);
        OnPropertyChanged(() => CurrentPath);

        if (value.IsContainerLike)
        {
            HandleNavigation(value);
        }

        await NavigateAsync(itemToSelect);
    }

    #endregion
}
