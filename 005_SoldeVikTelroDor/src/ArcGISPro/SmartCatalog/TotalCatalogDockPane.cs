/*
 * Hosts the smart catalog view in an ArcGIS Pro dock pane by building a view model over a new
 * TotalCatalog and a LongOperationHandler, then binding it as the DataContext of a
 * TotalCatalogControl. The view model is shared state: it is replaced whenever a project opens and
 * read when the pane is shown or help is asked for. It stays null while no project is current.
 */
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Core.Events;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using System.Windows.Controls;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.SmartCatalog;
using SoldeVik.TelroDor.UI.View.SmartCatalog;
using SoldeVik.TelroDor.UI.ViewModels.SmartCatalog;

namespace SoldeVik.TelroDor.ArcGISPro.SmartCatalog
{
    public class TotalCatalogDockPane : DockPane
    {
        private const string _dockPaneID = "soldevik_catalogDockPane";

        private TotalCatalogViewModel? _vm;
        private TotalCatalogControl? _ctrl;

        public TotalCatalogDockPane()
        {
        }


        internal static void Open()
        {
            // Find returns null when no dock pane has this ID, and then nothing is activated.
            var dockPane = FrameworkApplication.DockPaneManager.Find(_dockPaneID);
            if (dockPane is null) return;
            dockPane.Activate();
        }

        protected override void OnShow(bool isVisible)
        {
            // Shown: the panels read their folders (as the catalog pane does when it is activated).
            if (isVisible) _vm?.UpdateCurrentPath();
        }

        protected override Control OnCreateContent()
        {
            if (_vm is null) //should only be null the first time loading
            {
                InitTotalCatalogData();
            }
            // Passing false means the subscription does not keep this pane alive.
            ProjectOpenedEvent.Subscribe(OnProjectOpened, false);
            _ctrl = new TotalCatalogControl();
            _ctrl.DataContext = _vm;
            return _ctrl;
        }

        private void OnProjectOpened(ProjectEventArgs a)
        {
            // A newly opened project gets a view model over a fresh catalog, and the existing
            // control is rebound to it below.
            InitTotalCatalogData();
            if (_ctrl is null)
            {
                _ctrl = new TotalCatalogControl();
            }
            _ctrl.DataContext = _vm;
        }

        private void InitTotalCatalogData()
        {
            var p = Project.Current;
            // With no current project the old view model, possibly null, is kept unchanged.
            if (p is null) return;
            var tc = new TotalCatalog();
            _vm = new(tc, new LongOperationHandler());
        }

        protected override void OnHelpRequested()
        {
            // Help does nothing until a project has produced a view model.
            if (_vm is null) return;
            _vm.ShowHelp();
        }
    }
}
