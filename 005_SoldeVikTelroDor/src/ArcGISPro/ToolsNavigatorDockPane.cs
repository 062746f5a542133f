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
    private MenuViewModel menuViewModel;

    public ToolsNavigatorDockPane()
    {
      SingletonHolder1025.cnnr(this, true);
    }

    protected override System.Windows.Controls.Control CreateView()
    {
      menuViewModel = Slot042.colg();
      XToolsMenuPanel xtoolsMenuPanel = Slot043.coli();
      SingletonHolder0544.cnjz(xtoolsMenuPanel, menuViewModel);
      return xtoolsMenuPanel;
    }

    public override OperationManager OperationManager
    {
      get
      {
        MapView mapView = SingletonHolder1075.cnob();
        OperationManager operationManager = mapView != null ? SingletonHolder1095.cnof(SingletonHolder1085.cnod(mapView)) : null;
        return operationManager ?? SingletonHolder1105.cnoh(this);
      }
    }

    protected override void OnHelpRequested()
    {
      SingletonHolder1125.cnol(SingletonHolder1115.cnoj(), (string) null, Slot044.colk(XtSingleton<ToolsNavigatorTool>.Instance));
    }

    protected override void OnHidden()
    {
      SingletonHolder1135.cnon(this);
      Slot045.colm(XtSingleton<ToolsNavigatorTool>.Instance, false);
    }

    protected override void OnShow(bool isVisible)
    {
      SingletonHolder1165.cnot(this, isVisible);
      if (isVisible)
        Slot045.colm(XtSingleton<ToolsNavigatorTool>.Instance, true);
    }

    protected override System.Threading.Tasks.Task InitializeAsync()
    {
      MenuViewModel viewModel = menuViewModel;
      if (viewModel != null)
        Slot046.colo(viewModel);
      return Slot047.colq();
    }

    protected override System.Threading.Tasks.Task UninitializeAsync()
    {
      if (menuViewModel != null)
      {
        SingletonHolder0954.cnnd(menuViewModel);
        menuViewModel = null;
      }
      return Slot048.cols(this);
    }
  }
}
