/*
 * Dock pane that hosts the tools navigator menu panel. CreateView makes a new MenuViewModel,
 * attaches it to the panel and keeps it in a field. InitializeAsync refreshes that model, and
 * UninitializeAsync passes it to SingletonHolder0954.cnnd and clears it. While the pane is shown,
 * the shared ToolsNavigatorTool instance is marked active. Undo and redo go to the active map
 * view's operation manager when there is one.
 */
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.ToolsNavigator;
using SoldeVik.TelroDor.UI.View.ToolsNavigator;
using SoldeVik.TelroDor.UI.ViewModels.ToolsNavigator;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.ArcGISPro
{
  internal sealed class ToolsNavigatorDockPane : ColorSchemeDockPane
  {
    /// <summary>
    /// Null before CreateView runs and after UninitializeAsync, so every reader checks it first.
    /// </summary>
    private MenuViewModel menuViewModel;

    public ToolsNavigatorDockPane()
    {
      ApplyColorScheme(true);
    }

    protected override System.Windows.Controls.Control CreateView()
    {
      menuViewModel = new MenuViewModel();
      XToolsMenuPanel xtoolsMenuPanel = new XToolsMenuPanel();
      SingletonHolder0544.SetDataContext(xtoolsMenuPanel, menuViewModel);
      return xtoolsMenuPanel;
    }

    public override OperationManager OperationManager
    {
      get
      {
        MapView mapView = SingletonHolder1075.cnob();
        // The fallback on the next line covers two cases: no active map view, or a null manager
        // from the lookup.
        OperationManager operationManager = mapView != null ? SingletonHolder1085.cnod(mapView).OperationManager : null;
        return operationManager ?? base.OperationManager;
      }
    }

    protected override void OnHelpRequested()
    {
      ProcessLauncher.Start(SoldeVik.TelroDor.Properties.Settings.Default.TelroDor_HelpUrl);
    }

    protected override void OnHidden()
    {
      base.OnHidden();
      XtSingleton<ToolsNavigatorTool>.Instance.IsActive = false;
    }

    protected override void OnShow(bool isVisible)
    {
      base.OnShow(isVisible);
      // A call with isVisible false leaves the flag unchanged; only OnHidden clears it.
      if (isVisible)
        XtSingleton<ToolsNavigatorTool>.Instance.IsActive = true;
    }

    protected override System.Threading.Tasks.Task InitializeAsync()
    {
      MenuViewModel viewModel = menuViewModel;
      // If the view has not been created yet there is no model, so nothing is refreshed.
      if (viewModel != null)
        viewModel.Refresh();
      return Slot047.GetCompletedTask();
    }

    protected override System.Threading.Tasks.Task UninitializeAsync()
    {
      if (menuViewModel != null)
      {
        SingletonHolder0954.cnnd(menuViewModel);
        // Clearing the field means a second UninitializeAsync call does not pass the same model to
        // cnnd again.
        menuViewModel = null;
      }
      return base.UninitializeAsync();
    }
  }
}
