using System;
using System.ComponentModel;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Common.Commands;
using SoldeVik.TelroDor.Tools.MapOverlay;
using SoldeVik.TelroDor.Utilities;
namespace SoldeVik.TelroDor.UI.Tools.MapOverlay
{
    public sealed class ShowDirectionsItem: BaseCommandItem, IToolStatus, ICommandDescriptor, INotifyPropertyChanged
    {
        private readonly ShowDirectionsTool f_tool;

        public ShowDirectionsItem()
        {
            f_tool = XtSingleton<ShowDirectionsTool>.Instance;
            f_tool.StateChanged += OnIsEnabledPropertyChanged;
            Caption = f_tool.Caption;
            TooltipHeading = f_tool.Caption;
            SmallImage = f_tool.SmallImage;
            LargeImage = f_tool.LargeImage;
            Category = f_tool.Category;
            DisplayName = f_tool.Caption;
            Tooltip = f_tool.Tooltip;
        }

        /// <inheritdoc />
        public override bool IsEnabled => f_tool.IsActive;

        /// <inheritdoc />
        public override bool IsChecked => f_tool.IsEnabled;

        /// <inheritdoc />
        protected override Task Invoke()
        {
            return f_tool.Invoke();
        }

        /// <inheritdoc />
        protected override void Dispose()
        {
            f_tool.StateChanged -= OnIsEnabledPropertyChanged;
            this.Disconnect();
        }

        private void OnIsEnabledPropertyChanged(object? sender, EventArgs e)
        {
            this.Notify(nameof(IsEnabled));
            this.Notify(nameof(IsChecked));
        }
        
    }
}
