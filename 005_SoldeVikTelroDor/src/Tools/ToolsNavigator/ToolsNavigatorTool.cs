/*
 * Toggles a docked pane found by a fixed ID: activating hides it when visible, otherwise shows it
 * and counts one open in statistics under the component's name. A separate IsActive flag raises
 * StateChanged only when its value actually changes.
 */
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Mapping;
using System.Windows;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Tools.Statistics;
using System;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.ToolsNavigator
{
    [Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
    internal sealed class ToolsNavigatorTool : CategorizedComponent
    {
        private const string PaneID = "xtools_core_toolsDockPane";

        #region IsChecked property

        public event EventHandler StateChanged;
        protected void RaiseStateChangedEvent()
        {
            // Copying to a local keeps the null check and the call on the same delegate, even if a
            // subscriber unsubscribes in between.
            EventHandler handler = StateChanged;
            if (handler != null)
            {
                handler(this, System.EventArgs.Empty);
            }
        }

        private bool _isActive;
        public bool IsActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                // Only update if the state is changed.
                if (_isActive == value)
                    return;

                // The field is set before raising so handlers read the new state.
                _isActive = value;
                RaiseStateChangedEvent();
            }
        }
        #endregion

        /// <summary>
        /// Called by Framework when user activates a specific panel item
        /// </summary>
        public void Activate()
        {
            var pane = FrameworkApplication.DockPaneManager.Find(PaneID);
            // An unregistered pane makes activation a no-op, with nothing recorded.
            if (pane == null)
                return;

            if (pane.IsVisible)
            {
                    pane.Hide();
            }
            else
            {
                pane.Activate();

                // Only opens are counted; hiding records nothing.
                StatisticsManager.IncreaseValue(Name, StatisticsPropertyType.Open);
            }
           
        }

        #region Customizable Properties

        [CustomizableProperty(15)]
        public int RecentSize { get; set; }

        #endregion
    }
}
