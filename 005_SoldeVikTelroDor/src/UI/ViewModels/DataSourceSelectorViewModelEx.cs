/*
 * Backs a parameter page where the user picks a data source for one tool parameter, and it keeps
 * no path of its own: DataSourcePath reads and writes the parameter's text. Writes go through
 * SetDataSourcePath, which sets the parameter asynchronously and then revalidates, reinitializes
 * and refreshes the async properties. A counter blocks nested writes while that runs. The
 * constructor builds the child view models, history, favorites and async properties, then listens
 * to the parameter's HostChanged event. When the parameter is valid and input-only, that event
 * re-applies the selected layer's Uri as the path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Common;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Properties;
using SoldeVik.TelroDor.Tools.Statistics;
using static SoldeVik.TelroDor.Internal.AsyncProperties;

namespace SoldeVik.TelroDor.UI.ViewModels;

public partial class DataSourceSelectorViewModelEx : ParameterPageViewModel, IHistoryViewModel
{
    private readonly IDataSourceCollection2 _dataSourceParameter;
    private IMapHolder _mapSource;
    private IMapNode _selectedTocItem;
    /// <summary>
    /// Re-entrancy counter: while it is above zero, the DataSourcePath setter drops writes. The
    /// synchronous start of InitializeWithSelectedTocItems assigns DataSourcePath, and that
    /// assignment runs inside SetDataSourcePath while the counter is raised.
    /// </summary>
    private int _preventDataSourcePathChanging;
    private bool _enableManualPathEditing = true;
    private bool _isFavorite;
    private string _inputFieldTooltip;
    private string _inputFieldWatermark;
    private string _quickLinksLabel;
    private bool _isMapContentPopupOpen;

    private ICommand _catalogCommand;

    public bool ShowCatalogCommand { get; set; } = true;

    private bool _isLocationsPopupOpen;
    private IAsyncCommand _generateHomeGdbLocationCmd;
    private bool _isHistoryPopupOpen;
    public bool ShowHistoryCommand { get; set; } = true;
    private bool _isFavoritesPopupOpen;
    public bool ShowFavoritesCommand { get; set; } = true;
    private IAsyncCommand _toggleIsFavoriteCommand;

    public DataSourceSelectorViewModelEx(IDataSourceCollection2 dataSourceParameter, IMapHolder mapSource, IMapNode tocItem = null)
        : base(dataSourceParameter)
    {
        // The parameter is required; mapSource and tocItem may be null and are checked wherever
        // they are used.
        _dataSourceParameter = dataSourceParameter ?? throw new ArgumentNullException(nameof(dataSourceParameter));
        _mapSource = mapSource;
        _selectedTocItem = tocItem;

        ShowNoRecordsWarning = true;
        ParametersToTrack = new IParameter[] { dataSourceParameter };

        LocationsViewModel = CreateLocationsViewModel();
        MapContentViewModel = CreateMapContentViewModel();

        InitializeHistory();
        IntitializeFavorites();
        UpdateIsFavorite();

#pragma warning disable VSTHRD101
        // Each AsyncProperty gets the method that computes its value, and the code calls Refresh
        // on it after any state change that can alter that value.
        SelectedObjectsContent = new AsyncProperty<string>(GetSelectedObjectsContent);
#pragma warning restore VSTHRD101
        ShowSelectedObjectsOption = new AsyncProperty<bool>(GetShowSelectedObjectsOption);

        DatasetInfoItems = new AsyncProperty<IDictionary<string, string>>(GetDatasetInfoItems);

        ShowDatasetInfoCommand = new AsyncProperty<bool>(GetShowDatasetInfoCommand);
        ShowAddToFavoritesCommand = new AsyncProperty<bool>(GetShowAddToFavoritesCommand);

        ((ToolParameter2)dataSourceParameter).HostChanged += Parameter_DependentParameterChanged;
        // Ties validation messages for DataSourcePath to the state of the data source parameter.
        AddValidation(nameof(DataSourcePath), dataSourceParameter);
    }

    /// <summary>
    /// The handler is async void, so exceptions from SetDataSourcePath are caught here; the method
    /// returns no task that could observe them.
    /// </summary>
    private async void Parameter_DependentParameterChanged(IParameter parameter)
    {
        if (parameter == _dataSourceParameter &&
            !((ToolParameter2)parameter).HasError)
        {
            // Only input-only parameters that already hold a path are re-synced, so an empty field
            // stays empty.
            if (_dataSourceParameter.IsInputOnly && !string.IsNullOrEmpty(DataSourcePath))
            {
                // A different Gdb with the same path might have been selected
                // => Update if the layer's data source has been changed (also after e.g. changing the data source selection to a "Feature Selection")
                string layerPath = (_selectedTocItem as ILayer)?.Uri;
                // Skipped when there is no table-of-contents item, the item is not an ILayer, or
                // its Uri is empty. If the Uri equals the current path, SetDataSourcePath returns
                // at its first check.
                if (!string.IsNullOrEmpty(layerPath))
                {
                    try
                    {
                        await SetDataSourcePath(layerPath);
                    }
                    catch (Exception)
                    {
                        // ignore
                    }
                }
            }
        }
    }

    public StatisticsPropertyType? ChangedByStatisticsProperty { get; set; }

    public IEnumerable<IParameter> ParametersToTrack { get; set; }

    /// <summary>
    /// Refreshes the async properties, then raises PropertyChanged with an empty name, which
    /// bindings treat as a change to every property.
    /// </summary>
    private void NotifyAllProperties()
    {
        ShowSelectedObjectsOption.Refresh();
        SelectedObjectsContent.Refresh();
        ShowDatasetInfoCommand.Refresh();
        DatasetInfoItems.Refresh();
        ShowAddToFavoritesCommand.Refresh();
        OnPropertyChanged(nameof(IsWorkspace));
        OnPropertyChanged(string.Empty);
    }

    public override Task Initialize()
    {
        return InitializeWithSelectedTocItems();
    }

    private async Task InitializeWithSelectedTocItems()
    {
        // Assigns the parameter's own text, so when the counter is zero SetDataSourcePath sees
        // equal values and returns false. The real effect is the browse fallback for an empty
        // path.
        DataSourcePath = _dataSourceParameter.ValueAsText;
        if (string.IsNullOrEmpty(DataSourcePath))
        {
            await EmulateBrowseDataSource();
        }

        SelectedObjectsContent.Refresh();
        ShowSelectedObjectsOption.Refresh();
        ShowAddToFavoritesCommand.Refresh();
    }

    public bool IsWorkspace => _dataSourceParameter.SelectionState.DatasetType == XtDatasetType.Container;

    public bool IsFavorite
    {
        get => _isFavorite;
        set => SetProperty(ref _isFavorite, value);
    }
    public override bool Complete
    {
        get
        {
            if (!base.Complete)
            {
                return false;
            }
            // The page stays incomplete until the selection option has been computed at least
            // once.
            if (!ShowSelectedObjectsOption.IsValueProvided)
            {
                return false;
            }
            // A parameter error blocks completion only for required parameters. An optional
            // parameter with an error still counts as complete.
            if (((ToolParameter2)_dataSourceParameter).HasError)
            {
                return _dataSourceParameter.Kind == ParameterType.Optional;
            }
            return true;
        }
    }

    public string DataSourcePath
    {
        get => _dataSourceParameter.ValueAsText;
        set
        {
            if (_preventDataSourcePathChanging > 0)
            {
                return;
            }
            // Fire-and-forget: the setter returns before the parameter holds the new value.
            _ = SetDataSourcePath(value);
        }
    }

    /// <summary>
    /// Returns true only if the parameter's text really changed. If SetAsText leaves "a" in place
    /// when "b" is requested, the check after the await returns false and nothing is refreshed.
    /// </summary>
    private async Task<bool> SetDataSourcePath(string value)
    {
        if (DataSourcePath == value)
        {
            return false;
        }
        string oldValue = DataSourcePath;

        await _dataSourceParameter.SetAsText(value);

        if (oldValue == DataSourcePath)
        {
            return false;
        }

        DatasetInfoItems.Refresh();

        _preventDataSourcePathChanging++;
        try
        {
            // Neither call is awaited. Only their synchronous parts run while the counter blocks
            // nested writes.
            _ = Validate();

            _ = InitializeWithSelectedTocItems();
        }
        finally
        {
            _preventDataSourcePathChanging--;
        }

        SelectedObjectsContent.Refresh();
        return true;
    }

    public bool UseSelection
    {
        // Writing the flag changes which objects the parameter uses, so every dependent property
        // is re-notified.
        get => _dataSourceParameter.UseSelection;
        set
        {
            _dataSourceParameter.UseSelection = value;
            OnPropertyChanged();
            NotifyAllProperties();
        }
    }

    public void Refresh()
    {
        OnPropertyChanged(string.Empty);
    }

    public string InputFieldTooltip
    {
        // Caches the parameter tooltip on first read. If the parameter tooltip is null, it is read
        // again on each access until the setter or the parameter supplies a value.
        get
        {
            if (_inputFieldTooltip != null)
            {
                return _inputFieldTooltip;
            }
            return _inputFieldTooltip = _dataSourceParameter.Tooltip;
        }
        set => SetProperty(ref _inputFieldTooltip, value);
    }

    public string InputFieldWatermark
    {
        get
        {
            if (_inputFieldWatermark != null)
            {
                return _inputFieldWatermark;
            }
            return _inputFieldWatermark = _dataSourceParameter.Label;
        }
        set => SetProperty(ref _inputFieldWatermark, value);
    }

    public string QuickLinksLabel
    {
        // The getter never fills the cache, so the label is recomputed on each read unless the
        // setter was used.
        get
        {
            if (_quickLinksLabel != null)
            {
                return _quickLinksLabel;
            }

            string parameterName = _dataSourceParameter.Name;
            // Output_Location and Output_Raster always show DisplayName. Output_Layer shows it
            // only for output direction. Output_Layers always shows the input label, and any other
            // name falls back to the direction rule.
            if (string.Equals(parameterName, "Output_Location", StringComparison.Ordinal))
            {
                return _dataSourceParameter.DisplayName;
            }

            if (string.Equals(parameterName, "Output_Raster", StringComparison.Ordinal))
            {
                return _dataSourceParameter.DisplayName;
            }

            if (string.Equals(parameterName, "Output_Layer", StringComparison.Ordinal))
            {
                if (_dataSourceParameter.Direction == ParameterDirection.Output)
                {
                    return _dataSourceParameter.DisplayName;
                }
                return UI.Properties.Resources.MultipleDataSourceSelector_QuickLinks_Label_Input;
            }

            if (string.Equals(parameterName, "Output_Layers", StringComparison.Ordinal))
            {
                return UI.Properties.Resources.MultipleDataSourceSelector_QuickLinks_Label_Input;
            }

            if (_dataSourceParameter.Direction == ParameterDirection.Output)
            {
                return _dataSourceParameter.DisplayName;
            }

            return UI.Properties.Resources.MultipleDataSourceSelector_QuickLinks_Label_Input;
        }
        set => SetProperty(ref _quickLinksLabel, value);
    }

    public AsyncProperty<string> SelectedObjectsContent { get; }

    private Task<string> GetSelectedObjectsContent()
    {
        // Joins the names of the selected map layers, for example "Roads, Parcels". It needs the
        // input to be visible and a map context with at least one selected layer.
        if (IsInputVisible && _mapSource is IMapContext { SelectedLayers: { Length: > 0 } selectedLayers })
        {
            return Task.FromResult(string.Join(", ", selectedLayers.Select(layer => layer.Name)));
        }

        return Task.FromResult("x");
    }

    public AsyncProperty<bool> ShowSelectedObjectsOption { get; }
    private async Task<bool> GetShowSelectedObjectsOption()
    {
        // Short-circuits: HasSelection is awaited only when the input is visible and a map source
        // exists, otherwise the result is false.
        return IsInputVisible && _mapSource is not null &&
               await _dataSourceParameter.HasSelection.GetValueAsync();
    }

    public bool ShowNoRecordsWarning { get; set; }

    public AsyncProperty<IDictionary<string, string>> DatasetInfoItems { get; private set; }
    private async Task<IDictionary<string, string>> GetDatasetInfoItems()
    {
        // Yields null when no data source is selected; otherwise the dictionary comes from the
        // data source's own properties.
        return _dataSourceParameter.Selected is { } dataSource ? await dataSource.GetPropertiesAsync() : null;
    }
}
