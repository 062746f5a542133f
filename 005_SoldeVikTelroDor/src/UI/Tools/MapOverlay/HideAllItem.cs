/*
 * Removes overlays from the active map through the shared OverlayManager, and keeps the command's
 * enabled state in step with that manager. The constructor subscribes to the manager's Refreshed
 * event, and each refresh asks CanHandle about the active map and stores the answer in IsEnabled.
 * Invoke records a start, asks the manager to remove the overlays, and records the end in a
 * finally block.
 */
using System;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Common.Commands;
using SoldeVik.TelroDor.Tools.MapOverlay;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Utilities;
namespace SoldeVik.TelroDor.UI.Tools.MapOverlay
{
    public sealed class HideAllItem: BaseCommandItem
    {
        public HideAllItem()
        {
            XtSingleton<OverlayManager>.Instance.Refreshed += OnIsEnabledPropertyChanged;
            Caption = "";
            Name = nameof(HideAllItem);
            ID = nameof(HideAllItem);
            Description = "";
        }

        private void OnIsEnabledPropertyChanged(object? sender, EventArgs e)
        {
            // When no map view is active, the ?. operator yields null, and that null goes to
            // CanHandle unchanged.
            IMapHolder mapHolder = global::ArcGIS.Desktop.Mapping.MapView.Active?.ToMapViewModel();
            bool isEnabled = XtSingleton<OverlayManager>.Instance.CanHandle(mapHolder);
            IsEnabled = isEnabled;
        }
        
        private bool m_enabled;
        /// <inheritdoc />
        public override bool IsEnabled
        {
            get => m_enabled;
            protected set
            {
                // Refreshes that leave the answer unchanged raise no PropertyChanged.
                if ( m_enabled != value )
                {
                    m_enabled = value;
                    
                    OnPropertyChanged(nameof(IsEnabled));
                }
            }
        }
        
        /// <inheritdoc />
        protected override Task Invoke()
        {
            SingletonHolder2255.RecordStart(Name, StatisticsPropertyType.Click);
            // RecordEnd sits in finally, so it runs even when RemoveOverlays throws.
            try
            {
                IMapHolder mapHolder = global::ArcGIS.Desktop.Mapping.MapView.Active?.ToMapViewModel();
                XtSingleton<OverlayManager>.Instance.RemoveOverlays(mapHolder);
                return Task.CompletedTask;
            }
            finally
            {
                SingletonHolder2265.RecordEnd(Name, false);
            }
        }
    }
}
