using System;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Tools.IdentifyPro;
using SoldeVik.TelroDor.UI.Common.Commands;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.UI.Tools.IdentifyPro
{
    /// <summary>
    /// Button implementation to show the IdentifyPro tool in the top ribbon.
    /// </summary>
    public class IdentifyProItem : BaseCommandItem
    {
        private readonly IdentifyProTool _identifyProTool;
        public IdentifyProItem()
        {
            ID = nameof(IdentifyProItem);
            //Get the tool
            _identifyProTool = XtSingleton<IdentifyProTool>.Instance;
            //When IsChecked property changed (set in tool constructor) then the UI (toggle) is updated
            _identifyProTool.StateChanged += OnToolPropertyChanged;
            Caption = _identifyProTool.DisplayName;
        }
        public override bool IsEnabled => IdentifyProTool.IsAvailable();
        public override bool IsChecked => IdentifyProTool.IsActive();
        /// <summary>
        /// Handles toggle events: switches the tool on or off.
        /// </summary>
		public override Task Execute()
		{
            if (IdentifyProTool.IsActive()) _identifyProTool.Deactivate(); else IdentifyProTool.Activate();
            return Task.CompletedTask;
		}

        protected override Task Invoke()
        {
            return Task.CompletedTask;
		}

        protected override void Dispose()
        {
            _identifyProTool.StateChanged -= OnToolPropertyChanged;
            GC.SuppressFinalize(this);
        }

        private void OnToolPropertyChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("IsChecked");
            OnPropertyChanged("IsEnabled");
        }
    }
}
