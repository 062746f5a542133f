/*
 * Exposes the state of a dock pane to commands: StateChanged fires when the active map view
 * changes or when IsActive flips, IsAvailable reports whether a map view is active and the project
 * has no unsaved edits, and ShowDockPane toggles the pane's visibility. The map-view event is
 * subscribed only while at least one StateChanged handler is attached.
 */
using System;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class ArcGISOnlineDockPane
    {
        private const string DockPaneId = "xtools_mapping_GoToArcGISOnlineDockPane";
        private EventHandler stateChanged;
        private bool isActive;

        public event EventHandler StateChanged
        {
            // The first handler added also subscribes to the framework's active-map-view event, so
            // the framework refers to this object only while someone listens.
            add
            {
                if (this.stateChanged == null)
                {
                    ActiveMapViewChangedEvent.Subscribe(this.OnActiveMapViewChanged, false);
                }
                this.stateChanged = (EventHandler)Delegate.Combine(this.stateChanged, value);
            }
            remove
            {
                this.stateChanged = (EventHandler)Delegate.Remove(this.stateChanged, value);
                // Once the last handler is removed the combined delegate is null, and the map-view
                // subscription is dropped.
                if (this.stateChanged == null)
                {
                    ActiveMapViewChangedEvent.Unsubscribe(this.OnActiveMapViewChanged);
                }
            }
        }

        protected void RaiseStateChanged()
        {
            // Copied to a local so the null check and the call use the same delegate even if a
            // handler is removed in between.
            EventHandler eventHandler = this.stateChanged;
            if (eventHandler == null)
            {
                return;
            }
            eventHandler(this, EventArgs.Empty);
        }

        private void OnActiveMapViewChanged(ActiveMapViewChangedEventArgs args)
        {
            this.RaiseStateChanged();
        }

        public bool IsAvailable
        {
            get
            {
                return MapView.Active != null && !Project.Current.HasEdits;
            }
        }

        public bool IsActive
        {
            get
            {
                return this.isActive;
            }
            set
            {
                if (this.isActive == value)
                {
                    return;
                }
                this.isActive = value;
                this.RaiseStateChanged();
            }
        }

        public void ShowDockPane()
        {
            DockPane dockPane = FrameworkApplication.DockPaneManager.Find("xtools_mapping_GoToArcGISOnlineDockPane");
            if (dockPane == null)
            {
                return;
            }
            // A second call on a visible pane hides it, so the method works as a toggle; only
            // opening is counted in the statistics.
            if (dockPane.IsVisible)
            {
                dockPane.Hide();
                return;
            }
            dockPane.Activate();
            StatisticsManager.IncreaseValue(nameof(ArcGISOnlineDockPane), StatisticsPropertyType.Open);
        }

        public ArcGISOnlineDockPane()
        {
        }
    }
}
