/*
 * Hosts the ArcGIS Online view in a dock pane. CreateView builds the view model and binds the view
 * to it, and portal changes trigger a portal update on that view model. Showing and hiding the
 * pane toggles IsActive on the shared XtSingleton instance. Undo operations go to the active map's
 * operation manager when one exists.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Controls;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Internal.Core.Events;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Tools.ArcGISOnline;
using SoldeVik.TelroDor.Utilities;
namespace SoldeVik.TelroDor.ArcGISPro
{
  internal sealed class GoToArcGISOnlineDockPane : ColorSchemeDockPane
  {
    private ArcGISOnlineViewModel _vm;
    private bool _inVisibilityChanged;

    public GoToArcGISOnlineDockPane()
    {
      ActivePortalChangeEvent.Subscribe(OnActivePortalChanged, false);
      ApplyColorScheme(true);
    }

    /// <summary>
    /// Because this handler is async void, its exceptions are caught and logged here, since nothing
    /// awaits them.
    /// </summary>
    private async void OnActivePortalChanged(ActivePortalChangeEventArgs args)
    {
      try
      {
        await ViewModel.UpdatePortal();
      }
      catch (Exception ex)
      {
        SingletonHolder0275.LogException(ex);
      }
    }

    internal ArcGISOnlineViewModel ViewModel
    {
      get => this._vm;
      private set => this._vm = value;
    }
    protected override Control CreateView()
    {
      this.ViewModel = new ArcGISOnlineViewModel();
      var view = new ArcGISOnlineView();
      view.DataContext = this.ViewModel;
      return view;
    }
    public override OperationManager OperationManager
    {
      get
      {
        MapView active = MapView.Active;
        // When no map view is active, the pane's own operation manager is used instead.
        OperationManager operationManager = active != null ? active.Map.OperationManager : null;
        if (operationManager == null)
        {
          operationManager = base.OperationManager;
        }
        return operationManager;
      }
    }
    protected override void OnHelpRequested() => ProcessLauncher.Start(SoldeVik.TelroDor.Properties.Settings.Default.TelroDor_HelpUrl);
    protected override void OnHidden()
    {
      base.OnHidden();
      XtSingleton<ArcGISOnlineDockPane>.Instance.IsActive = false;
    }
    protected override async void OnShow(bool isVisible)
    {
      base.OnShow(isVisible);
      if (isVisible)
      {
        XtSingleton<ArcGISOnlineDockPane>.Instance.IsActive = true;
        return;
      }
      // A hide notification that arrives during the 50 ms wait is ignored, so CheckAvailability
      // runs once per hide.
      if (this._inVisibilityChanged)
        return;
      this._inVisibilityChanged = true;
      await Task.Delay(50);
      this.ViewModel.CheckAvailability();
      this._inVisibilityChanged = false;
    }
  }
}
