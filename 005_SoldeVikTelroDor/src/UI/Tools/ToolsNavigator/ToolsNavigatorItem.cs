/*
 * Ribbon button that activates the ToolsNavigatorTool singleton and shows its active state as the
 * checked state. The tool's StateChanged event drives the checked refresh until Dispose
 * unsubscribes.
 */
using System;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Tools.ToolsNavigator;
using SoldeVik.TelroDor.UI.Common.Commands;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.UI.Tools.ToolsNavigator
{
    /// <summary>
    /// Button implementation to show the tool in the top ribbon.
    /// </summary>
    public sealed class ToolsNavigatorItem : BaseCommandItem
    {
        private readonly ToolsNavigatorTool _toolsNavigatorTool;
        /// <summary>
        /// Evaluated live from the tool, so it reflects the state whenever the ribbon re-reads it
        /// after the event fires.
        /// </summary>
        public override bool IsChecked => _toolsNavigatorTool.IsActive;
        public ToolsNavigatorItem()
        {
            ID = nameof(ToolsNavigatorItem);
            //Get the tool
            _toolsNavigatorTool = XtSingleton<ToolsNavigatorTool>.Instance;
            //When IsChecked property changed (set in tool constructor) then the UI (toggle) is updated
            _toolsNavigatorTool.StateChanged += OnToolIsCheckedChanged;
            Caption = _toolsNavigatorTool.DisplayName;
        }

        /// <summary>
        /// Each click calls Activate, whether or not the tool is already active.
        /// </summary>
        protected override Task Invoke()
        {
            try
            {
                // Statistics are keyed by the tool's Name, not by this item's ID.
                SingletonHolder2255.RecordStart(_toolsNavigatorTool.Name, StatisticsPropertyType.Click);       //Statistics
                _toolsNavigatorTool.Activate();
            }
            finally
            {
                // Always runs, so every recorded start is paired with an end even when Activate
                // throws.
                SingletonHolder2265.RecordEnd(_toolsNavigatorTool.Name, false);//Statistics
            }
            return Task.CompletedTask;
        }

        protected override void Dispose()
        {
            _toolsNavigatorTool.StateChanged -= OnToolIsCheckedChanged;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only IsChecked is raised, since this item does not override IsEnabled.
        /// </summary>
        private void OnToolIsCheckedChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("IsChecked");
        }
    }
}
