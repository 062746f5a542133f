/*
 * Exposes a shared DefinitionQueryMonitor as a ribbon command. The enabled state, the checked
 * state and the icon are all read live from the monitor, and a click is passed to the monitor's
 * Invoke. The constructor subscribes to StateChanged, and the handler re-raises change
 * notifications for the three derived properties; Dispose removes the subscription.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using SoldeVik.TelroDor.UI.Common.Commands;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Core;
using ArcGIS.Desktop.Catalog;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.UI.Tools.DefinitionQueryManager
{
    public sealed class ToggleDefinitionQueryItem : BaseCommandItem, IToolStatus, ICommandDescriptor, INotifyPropertyChanged
    {
        private readonly DefinitionQueryMonitor _monitor;

        public ToggleDefinitionQueryItem()
        {
            // The singleton means every instance of this item watches the same monitor state.
            _monitor = XtSingleton<DefinitionQueryMonitor>.Instance;

            _monitor.StateChanged += OnMonitorChanged;

            ID = StringResourceDecoder.Decrypt("", 58924);
            Name = StringResourceDecoder.Decrypt("", 58924);
            Caption = Resources.ToggleDefinitionQueryCaption;
            Description = Resources.ToggleDefinitionQueryTooltip;
        }

        public override bool IsEnabled
        {
            get { return _monitor.IsActive; }
        }

        public override bool IsChecked => _monitor.IsChecked;

        public override string IconId
        {
            get
            {
                // While the monitor is inactive, the checked state is ignored and a resource icon
                // is used instead.
                if (_monitor.IsActive)
                    return _monitor.IsChecked ? "FilterActive_24" : "FilterInactive_24";
                else
                    return StringResourceDecoder.Decrypt("", 62965);
            }
        }

        protected override Task Invoke() => _monitor.Invoke();

        protected override void Dispose()
        {
            // The singleton outlives this item, so without this line its event would keep the
            // disposed item reachable and still notified.
            _monitor.StateChanged -= OnMonitorChanged;
        }

        private void OnMonitorChanged(object sender, EventArgs e)
        {
            // All three properties read the monitor, so any state change may alter each of them.
            OnPropertyChanged(nameof(IsEnabled));
            OnPropertyChanged(nameof(IsChecked));
            OnPropertyChanged(nameof(IconId));
        }
    }
}
