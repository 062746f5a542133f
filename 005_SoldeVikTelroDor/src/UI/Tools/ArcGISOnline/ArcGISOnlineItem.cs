using System;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Common.Commands;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.UI.Tools.ArcGISOnline
{
    /// <summary>
    /// Shows or hides the dock pane of the portal's web maps and favourites; checked while the pane shows.
    /// </summary>
    public sealed class ArcGISOnlineItem : BaseCommandItem
    {
        private readonly ArcGISOnlineDockPane _dockPane;

        public ArcGISOnlineItem()
        {
            ID = nameof(ArcGISOnlineItem);
            _dockPane = XtSingleton<ArcGISOnlineDockPane>.Instance;
            _dockPane.StateChanged += OnDockPaneStateChanged;
        }

        public override bool IsEnabled => _dockPane.IsAvailable;

        public override bool IsChecked => _dockPane.IsActive;

        protected override Task Invoke()
        {
            _dockPane.ShowDockPane();
            return Task.CompletedTask;
        }

        protected override void Dispose()
        {
            _dockPane.StateChanged -= OnDockPaneStateChanged;
            base.Dispose();
        }

        private void OnDockPaneStateChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(nameof(IsEnabled));
            OnPropertyChanged(nameof(IsChecked));
        }
    }
}
