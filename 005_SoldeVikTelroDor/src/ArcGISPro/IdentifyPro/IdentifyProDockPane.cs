/*
 * Hosts the identify results view in a dock pane and keeps its view model in step with the map.
 * CreateView builds the view model and its location view model from the tool instances got in the
 * constructor, sets it as the view's data context and subscribes the map, project, layer and edit
 * handlers. Those handlers push the map selection into the view model, clear results on project
 * closing or a switch to a different map view, and drop or refresh records after edits. Clear
 * resets the identify tool first and then the view model on the UI dispatcher.
 */
using ArcGIS.Desktop.Core.Events;
using ArcGIS.Desktop.Editing.Events;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.IdentifyPro;
using SoldeVik.TelroDor.Tools.IdentifyPro.Location;
using SoldeVik.TelroDor.UI.View.IdentifyPro;
using SoldeVik.TelroDor.UI.ViewModels.IdentifyPro;

namespace SoldeVik.TelroDor.ArcGISPro.IdentifyPro
{
    internal sealed class IdentifyProDockPane : ColorSchemeDockPane
    {
        public const string DockPaneId = "soldevik_mapping_IdentifyProDockPane";

        private readonly IdentifyProTool _tool;
        internal IdentifyProTool IdentifyTool => _tool;
        private readonly LocationTool _locationTool;
        internal LocationTool LocationTool => _locationTool;

        /// <summary>
        /// Null until CreateView runs; every event handler and OnShow dereference it.
        /// </summary>
        internal IdentifyProViewModel ViewModel { get; private set; }

        public IdentifyProDockPane()
        {
            _tool = Utilities.XtSingleton<IdentifyProTool>.Instance;
            _locationTool = Utilities.XtSingleton<LocationTool>.Instance;
            Caption = IdentifyTool.DisplayName;
            TooltipHeading = IdentifyTool.DisplayName;
            UseColorScheme = true;
        }

        private MapView _mapView;
        /// <summary>
        /// Operations started from the pane go to the active map's operation manager, falling back
        /// to the base one when no map view is active.
        /// </summary>
        public override ArcGIS.Desktop.Framework.OperationManager OperationManager =>
            MapView.Active?.Map.OperationManager ?? base.OperationManager;
        protected override void OnActivate(bool active)
        {
        }

        protected override System.Windows.Controls.Control CreateView()
        {
            var dir = new IdentifyProViewModel(IdentifyTool);
            dir.LocationViewModel = new LocationViewModel(LocationTool);
            ViewModel = dir;

            // Each handler is subscribed here, with the keep-subscriber-alive argument set to
            // false.
            MapSelectionChangedEvent.Subscribe(MapSelectionChanged, false);
            ActiveMapViewChangedEvent.Subscribe(ActiveMapViewChanged, false);
            ProjectOpenedEvent.Subscribe(ProjectOpened, false);
            ProjectClosingEvent.Subscribe(ProjectClosingAsync, false);
            LayersRemovedEvent.Subscribe(LayersChanged, false);
            EditCompletedEvent.Subscribe(EditCompletedAsync, false);

            var view = new IdentifyProView();
            view.DataContext = ViewModel;
            return view;
        }

        protected override void OnHelpRequested()
        {
            ProcessLauncher.Start(SoldeVik.TelroDor.Properties.Settings.Default.TelroDor_HelpUrl);
        }

        protected override void OnHidden()
        {
        }

        protected override async void OnShow(bool isVisible)
        {
            base.OnShow(isVisible);
            // The flag makes this re-entrant-safe: while one delayed refresh is pending, further
            // OnShow calls return at once, and it is reset at the end so a later show runs again.
            if (!isVisible || _tryJustOpenedEventSubscribedOnce)
                return;
            _tryJustOpenedEventSubscribedOnce = true;
            // After yielding 50 ms the selection is re-read, and if the pane has been hidden in
            // the meantime its results are cleared.
            await Task.Delay(50);
            ViewModel.MapContent.UpdateSelection(ViewModel.SelectedItems);
            ViewModel.CheckAvailability();
            if (DockState == DockPaneState.Hidden)
                Clear();
            _tryJustOpenedEventSubscribedOnce = false;
        }
        bool _tryJustOpenedEventSubscribedOnce;
        private void MapSelectionChanged(MapSelectionChangedEventArgs obj)
        {
            ViewModel.UpdateSelection();
        }
        private async void ActiveMapViewChanged(ActiveMapViewChangedEventArgs args)
        {
            var o_mapView = args.OutgoingView;
            // _mapView carries an outgoing view across events whose incoming view is null.
            // Example: A to none stores A and returns; a later none to A compares A with A and
            // keeps results, while none to B clears them.
            if (o_mapView is not null)
                _mapView = o_mapView;
            var incomingView = args.IncomingView;
            if (incomingView is null)
                return;
            if (_mapView != incomingView)
            {
                ViewModel.MapContent.UpdateSelection(ViewModel.SelectedItems);
                Clear();
                ViewModel.IsAnyVisibleFeatureLayer = true;
            }
            // Reset so a stored view only survives until the next event with an incoming view.
            _mapView = null;
        }
        private async Task ProjectClosingAsync(ProjectClosingEventArgs args)
        {
            ViewModel.MapContent.UpdateSelection(ViewModel.SelectedItems);
            Clear();
        }
        private void ProjectOpened(ProjectEventArgs args)
        {
        }
        private async Task EditCompletedAsync(EditCompletedEventArgs args)
        {
            var type = args.CompletedType;
            // Operation completions are ignored; Save and Discard wait 50 ms before records are
            // checked, and other types go on at once.
            if (type == EditCompletedType.Operation)
                return;
            if (type == EditCompletedType.Save || type == EditCompletedType.Discard)
                await Task.Delay(50);
            // Invoke runs the record updates on the UI thread and blocks until they finish. Only
            // records whose source is a MapMemberItem2 holding a MapMember can be removed or
            // refreshed.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                ViewModel.RemoveRecords(record =>
                    record.Source is MapMemberItem2 { MapMember: MapMember mapMember } && EditCompletedHelper.IsDeleted(args, mapMember, record.ObjectId));
                if (args.Modifies.Count > 0)
                    ViewModel.RefreshRecords(record =>
                        record.Source is MapMemberItem2 { MapMember: MapMember mapMember } ? EditCompletedHelper.IsModified(args, mapMember, record.ObjectId) : false);
            });
        }
        private void LayersChanged(LayerEventsArgs obj)
        {
            // Only the first removed layer is examined, and only annotation and dimension layers
            // are taken out of the view model.
            var removedLayer = obj.Layers.FirstOrDefault();
            if (removedLayer is null)
                return;
            if (removedLayer is AnnotationLayer annotationLayer)
            {
                ViewModel.RemoveLayer(IdentifyProTool.MakeTocItem(annotationLayer));
                return;
            }
            if (removedLayer is DimensionLayer dimensionLayer)
                ViewModel.RemoveLayer(IdentifyProTool.MakeTocItem(dimensionLayer));
        }
        private void Clear()
        {
            // The tool is cleared before the view model, which is cleared synchronously on the
            // dispatcher.
            IdentifyTool.Clear();
            System.Windows.Application.Current.Dispatcher.Invoke(() => ViewModel.Clear());
        }
    }
}
