/*
 * Coordinates a two-panel catalog view: the constructor wraps the catalog's left and right panels
 * in panel view models that share one long-operation handler and one DataSourceItems instance, and
 * routes each panel's message, rename and item-change events to this class. Outside subscribers
 * attach through custom event accessors backed by private delegate fields. Availability comes from
 * the license manager and is cached in an observable property. Commands are built on first access
 * and reused afterwards.
 */
using System.Runtime.CompilerServices;
using ArcGIS.Desktop.Core;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.Common.Options;
using SoldeVik.TelroDor.Tools.SmartCatalog;
using SoldeVik.TelroDor.UI.Common.Dialogs;
using System;

namespace SoldeVik.TelroDor.UI.ViewModels.SmartCatalog;

public sealed partial class TotalCatalogViewModel: BaseViewModel, ITotalCatalogViewModel, IAvailabilityChecker, IHelp
{
    private Action<string>? messageCallback;
    private RequestPath? pathRequest;
    private Action? focusRequest;

    private readonly TotalCatalog _catalog;
    private readonly ILongOperationHandler _longOperationHandler;
    private readonly CustomizeOption _customizeOption;
    private readonly string StatisticsName;

    /// <summary>
    /// Each command field stays null until its property is first read; the property then creates
    /// the command and stores it here.
    /// </summary>
    private ICommand? _addFolderConnectionCommand;
    private ICommand? _createFileGeodatabaseCommand;
    private ICommand? _selectRastersCommand;
    private ICommand? _selectTablesCommand;
    private ICommand? _refreshCommand;
    private ICommand? _setViewStyleCommand;
    private ICommand? _setShowGisRelatedItemsOnlyCommand;
    private ICommand? _exportToExcelCommand;
    private ICommand? _exportToKmlCommand;
    private ICommand? _importFromKmlCommand;
    private ICommand? _exportToTextCommand;
    private ICommand? _copyPathCommand;
    private ICommand? _goBackCommand;
    private ICommand? _goForwardCommand;
    private ICommand? _viewGeometryCommand;
    private ICommand? _openTableCommand;
    private IAsyncCommand? _copyCommand;
    private IAsyncCommand? _moveCommand;
    private IAsyncCommand? _newFolderCommand;
    private IAsyncCommand? _deleteCommand;

    public TotalCatalogViewModel(TotalCatalog catalog, ILongOperationHandler longOperationHandler)
    {
        _catalog = catalog;
        _longOperationHandler = longOperationHandler;
        _customizeOption = new CustomizeOption(_catalog);
        StatisticsName = InstanceHolder01011.GetStatisticsName(_catalog);
        // Both panels receive this same instance, so the depth limit of 10 set on it applies to
        // both.
        var info = new DataSourceItems("");
        info.MaxDepth = 10;
        LeftPanel = new CatalogPanelViewModel(_catalog.LeftPanel, _longOperationHandler, this, info);
        LeftPanel.MessageReceived += OnPanelMessageReceived;
        LeftPanel.ItemRenamed += OnPanelItemRenamed;
        LeftPanel.ItemsChanged += OnPanelItemsChanged;
        RightPanel = new CatalogPanelViewModel(_catalog.RightPanel, _longOperationHandler, this, info);
        RightPanel.MessageReceived += OnPanelMessageReceived;
        RightPanel.ItemRenamed += OnPanelItemRenamed;
        RightPanel.ItemsChanged += OnPanelItemsChanged;
        // The left panel starts as the active one.
        LeftPanel.IsActive = true;
    }
        
    /// <summary>
    /// The explicit accessors keep the handlers in a private field, so this class can invoke them
    /// directly.
    /// </summary>
    public event Action<string>? MessageReceived
    {
        add => messageCallback += value;
        remove => messageCallback -= value;
    }

    public event RequestPath? PathRequested
    {
        add => pathRequest += value;
        remove => pathRequest -= value;
    }
    public event Action? FocusRequested
    {
        add => focusRequest += value;
        remove => focusRequest -= value;
    }

    private bool _isAvailable = true;

    public bool IsAvailable
    {
        get => _isAvailable;
        set
        {
            SetProperty(ref _isAvailable, value);
        }
    }

    private bool _checking;

    /// <summary>
    /// If a check is already running, the last cached value is returned instead of querying the
    /// license again. Otherwise the result is stored through SetProperty, which updates bindings.
    /// The finally block clears the flag even when the license query throws, so later checks are
    /// not stuck on the cached value.
    /// </summary>
    public bool CheckAvailability()
    {
        if (_checking)
            return IsAvailable;

        _checking = true;
        try
        {
            var available = LicenseManager.Instance.IsFeatureEnabled("", true);
            return IsAvailable = available;
        }
        finally
        {
            _checking = false;
        }
    }
        
    /// <summary>
    /// Every panel except the active one is refreshed, unless its Path is in the changed list. With
    /// the left panel active, the right panel is refreshed when changed is empty and skipped when
    /// changed holds its path. The refreshes are started without being awaited, so the returned
    /// task is already complete.
    /// </summary>
    public Task RefreshInactive(CatalogPanelViewModel activePanelVM, params string[] changed)
    {
        foreach (var panelVM in Panels)
        {
            if (panelVM != activePanelVM 
                && !changed.Contains(panelVM.Path))
            {
                _ = panelVM.RefreshAsync();
            }
        }
        return Task.CompletedTask;
    }
    /// <summary>
    /// The ??= operator builds the command only once; later reads return the same instance.
    /// </summary>
    public ICommand AddFolderConnectionCommand => _addFolderConnectionCommand ??=
        AsyncCommandFactory.CreateAsyncCommand(async () => await ConnectionFolders.AskAndAdd(Panels, _longOperationHandler), null, false);
                
    public ICommand CreateFileGeodatabaseCommand => _createFileGeodatabaseCommand ??=
        AsyncCommandFactory.CreateAsyncCommand(async () => await CreateFileGeodatabaseAsync(), null, false);
}
