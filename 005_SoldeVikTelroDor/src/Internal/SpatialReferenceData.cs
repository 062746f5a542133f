using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace SoldeVik.TelroDor.Internal
{
    internal abstract class LoaderBase
    {
        protected LoaderBase()
        {
        }

        /// <summary>
        /// Load from the given path
        /// </summary>
        /// <param name="path">The source path</param>
        public abstract Task LoadAsync(string path);
    }

    internal abstract class MapViewTracker : LoaderBase
    {
        protected MapViewTracker()
        {
        }

        private global::System.EventHandler stateChanged;

        /// <summary>
        /// State has changed
        /// </summary>
        public event global::System.EventHandler StateChanged
        {
            add
            {
                if (this.stateChanged == null)
                {
                    global::ArcGIS.Desktop.Mapping.Events.ActiveMapViewChangedEvent.Subscribe(new global::System.Action<global::ArcGIS.Desktop.Mapping.Events.ActiveMapViewChangedEventArgs>(this.OnActiveViewChanged), false);
                    global::ArcGIS.Desktop.Mapping.Events.MapViewInitializedEvent.Subscribe(new global::System.Action<global::ArcGIS.Desktop.Mapping.Events.MapViewEventArgs>(this.OnMapViewInitialized), false);
                    global::ArcGIS.Desktop.Mapping.Events.TOCSelectionChangedEvent.Subscribe(new global::System.Action<global::ArcGIS.Desktop.Mapping.Events.MapViewEventArgs>(this.OnTocSelectionChanged), false);
                }
                this.stateChanged = (global::System.EventHandler)global::System.Delegate.Combine(this.stateChanged, value);
            }
            remove
            {
                this.stateChanged = (global::System.EventHandler)global::System.Delegate.Remove(this.stateChanged, value);
                if (this.stateChanged == null)
                {
                    global::ArcGIS.Desktop.Mapping.Events.ActiveMapViewChangedEvent.Unsubscribe(new global::System.Action<global::ArcGIS.Desktop.Mapping.Events.ActiveMapViewChangedEventArgs>(this.OnActiveViewChanged));
                    global::ArcGIS.Desktop.Mapping.Events.MapViewInitializedEvent.Unsubscribe(new global::System.Action<global::ArcGIS.Desktop.Mapping.Events.MapViewEventArgs>(this.OnMapViewInitialized));
                    global::ArcGIS.Desktop.Mapping.Events.TOCSelectionChangedEvent.Unsubscribe(new global::System.Action<global::ArcGIS.Desktop.Mapping.Events.MapViewEventArgs>(this.OnTocSelectionChanged));
                }
            }
        }

        /// <summary>
        /// Refresh when the active map view changes
        /// </summary>
        /// <param name="args"></param>
        private async void OnActiveViewChanged(global::ArcGIS.Desktop.Mapping.Events.ActiveMapViewChangedEventArgs args)
        {
            await this.RefreshAsync();
        }

        /// <summary>
        /// Refresh when a map view is initialized
        /// </summary>
        /// <param name="args"></param>
        private async void OnMapViewInitialized(global::ArcGIS.Desktop.Mapping.Events.MapViewEventArgs args)
        {
            await this.RefreshAsync();
        }

        /// <summary>
        /// Refresh when the layers or tables selected in the contents change
        /// </summary>
        /// <param name="args"></param>
        private async void OnTocSelectionChanged(global::ArcGIS.Desktop.Mapping.Events.MapViewEventArgs args)
        {
            await this.RefreshAsync();
        }

        /// <summary>
        /// Raise the state changed event
        /// </summary>
        private void OnStateChanged()
        {
            global::System.EventHandler handler = this.stateChanged;
            if (handler == null)
            {
                return;
            }
            handler(this, global::System.EventArgs.Empty);
        }

        /// <summary>
        /// Get is enabled
        /// </summary>
        /// <value>The true or false value</value>
        public bool IsEnabled
        {
            get
            {
                return this.isEnabled;
            }
            set
            {
                this.isEnabled = value;
            }
        }

        /// <summary>
        /// Re-validate and notify listeners
        /// </summary>
        public async Task RefreshAsync()
        {
            bool result = await this.ValidateAsync();
            this.IsEnabled = result;
            this.OnStateChanged();
        }

        /// <summary>
        /// Check whether the tool can be used
        /// </summary>
        protected abstract Task<bool> ValidateAsync();

        /// <summary>
        /// Get the name
        /// </summary>
        public abstract Task<string> GetNameAsync();

        /// <summary>
        /// Enabled state
        /// </summary>
        private bool isEnabled;
    }
}
