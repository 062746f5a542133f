/*
 * Toolbar command that opens the data source manager dialog. It takes its ID and its display texts
 * from the shared DataSourceManagerTool instance and listens to the tool's StateChanged event so
 * the button can re-query IsEnabled. When invoked, it fetches the tool's TOC elements and builds a
 * view model and a modal window only if that list has entries. Usage statistics are recorded
 * around the dialog, and exceptions are logged rather than rethrown.
 */
using ArcGIS.Desktop.Mapping;
using System;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common.Commands;
using SoldeVik.TelroDor.UI.View.Dialog;
using SoldeVik.TelroDor.UI.ViewModels.DataSourceManager;
using SoldeVik.TelroDor.Utilities;
using SoldeVik.TelroDor.Tools.DataSourceManager;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Framework;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Settings;

namespace SoldeVik.TelroDor.UI.View.DataSourceManager
{
    public sealed class DataSourceManagerItem : BaseCommandItem
    {
        #region Private Fields

        /// <summary>
        /// The item keeps this shared instance for its whole life, and Dispose undoes the event
        /// subscription on it.
        /// </summary>
        private readonly DataSourceManagerTool dataSourceManagerTool;

        #endregion Private Fields
        #region Public Constructors

        public DataSourceManagerItem()
        {
            dataSourceManagerTool = XtSingleton<DataSourceManagerTool>.Instance;

            // Without this subscription, the button would not update its enabled state when the
            // tool's availability changes.
            dataSourceManagerTool.StateChanged += DataSourceManagerItem_InteractiveSelectionSourceChanged;

            // ID and Name both take the tool's Name.
            ID = Name = dataSourceManagerTool.Name;
            Caption = dataSourceManagerTool.DisplayName;
            Description = dataSourceManagerTool.Description;
            Category = dataSourceManagerTool.Category;
        }

        #endregion Public Constructors
        #region Public Properties

        /// <summary>
        /// The tool is read afresh on every query, and the StateChanged handler raises change
        /// notification so bindings read it again.
        /// </summary>
        public override bool IsEnabled => dataSourceManagerTool.IsAvailable;
        #endregion Public Properties
        #region Protected Methods

        protected override async Task Invoke()
        {
            try
            {
                var list = await dataSourceManagerTool.GetTocElements();

                // With a null or empty list, no dialog opens and no start is recorded, but the
                // finally block still records an end.
                if (list != null && list.Count > 0)
                {
                    SingletonHolder2255.RecordStart(ID, StatisticsPropertyType.Click);

                    // The using block disposes the view model once the
                    // WindowPersistence.ShowDialog call returns.
                    using (var vm = new DSMToolViewModel(dataSourceManagerTool, list))
                    {
                        var window = new DataSourceManagerWindow { DataContext = vm };

                        // Setting the application's main window as the owner keeps the dialog tied
                        // to that window.
                        window.Owner = FrameworkApplication.Current.MainWindow;

                        StatisticsManager.BeginSetElapsedTimeValue(ID, StatisticsPropertyType.OpenTime);

                        // The setting is inverted here, so a value is recorded only when the left
                        // panel is hidden.
                        bool withoutLeftPanel = !XtSingleton<BehaviorSettings>.Instance.View.ShowLeftPanelInDialogs;

                        if (withoutLeftPanel)
                        {
                            StatisticsManager.SetValue(ID, StatisticsPropertyType.ShowWithoutLeftPanel, withoutLeftPanel);
                        }

                        WindowPersistence.ShowDialog(ID, window);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from fetching the elements or showing the dialog are logged here
                // instead of propagating out of Invoke.
                SingletonHolder0275.LogException(ex);
            }
            finally
            {
                // This runs on every path, including an empty list and an exception.
                SingletonHolder2265.RecordEnd(ID, false);
            }
        }

        protected sealed override void Dispose()
        {
            // Unsubscribing stops the long-lived shared tool from keeping this item alive and
            // raising notifications on it after disposal.
            dataSourceManagerTool.StateChanged -= DataSourceManagerItem_InteractiveSelectionSourceChanged;

            base.Dispose();
        }

        #endregion Protected Methods
        #region Private Methods

        private void DataSourceManagerItem_InteractiveSelectionSourceChanged(object sender, System.EventArgs e)
        {
            OnPropertyChanged(nameof(IsEnabled));
        }

        #endregion Private Methods
    }
}
