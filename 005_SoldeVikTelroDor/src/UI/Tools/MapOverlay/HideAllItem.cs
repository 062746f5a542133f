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
            TooltipHeading = "";
            SmallImage = ImageResources.HideAll16;
            LargeImage = ImageResources.HideAll32;
            Category = ToolCategories.MapOverlay;
            DisplayName = "";
            Tooltip = "";
        }

        private void OnIsEnabledPropertyChanged(object? sender, EventArgs e)
        {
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
                if ( m_enabled != value )
                {
                    m_enabled = value;
                    
                    this.Notify(nameof(IsEnabled));
                }
            }
        }
        
        /// <inheritdoc />
        protected override Task Invoke()
        {
            StatisticsRecorder.RecordStart(DisplayName, StatisticsPropertyType.Click);
            try
            {
                IMapHolder mapHolder = global::ArcGIS.Desktop.Mapping.MapView.Active?.ToMapViewModel();
                XtSingleton<OverlayManager>.Instance.RemoveOverlays(mapHolder);
                return Task.CompletedTask;
            }
            finally
            {
                StatisticsRecorder.RecordEnd(DisplayName, false);
            }
        }
    }
}
