/*
 * Presents the shared ShowDirectionsTool singleton as a command item, taking its caption,
 * category, name and description from the tool. IsEnabled mirrors the tool's IsActive and
 * IsChecked mirrors its IsEnabled. The constructor subscribes to StateChanged so both get
 * re-announced on every tool change, and Invoke hands off to the tool.
 */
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
            Caption = f_tool.Title;
            Category = f_tool.Category;
            Name = f_tool.Title;
            ID = nameof(ShowDirectionsItem);
            Description = f_tool.Description;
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
            // Detaching the handler here stops the singleton tool from holding this item through
            // its event after disposal.
            f_tool.StateChanged -= OnIsEnabledPropertyChanged;
            base.Dispose();
        }

        private void OnIsEnabledPropertyChanged(object? sender, EventArgs e)
        {
            OnPropertyChanged(nameof(IsEnabled));
            OnPropertyChanged(nameof(IsChecked));
        }
        
    }
}
