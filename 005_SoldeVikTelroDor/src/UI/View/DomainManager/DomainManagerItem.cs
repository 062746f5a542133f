/*
 * Handles the tool button press: it loads the geodatabase domain store, reads the configured
 * workspace paths and the active map context, and hands all three to a view model that backs a
 * modal window owned by the main window. Usage statistics for the tool ID are recorded around the
 * dialog and committed in the finally block, so they are flushed even when loading or showing
 * fails.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common.Commands;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.Tools.Settings;
using SoldeVik.TelroDor.Utilities;

#nullable disable
namespace SoldeVik.TelroDor.UI.View.DomainManager
{
    /// <summary>Класс кнопки на панельке для вызова инструмента</summary>
    public class DomainManagerItem : ToolItem<DomainManagerTool>
    {
        /// <summary>Отрабатывает по нажатию на кнопку и вызывает инструмент</summary>
        protected override async Task Invoke()
        {
            try
            {
                GeodatabaseDomainStore domainStore = await GeodatabaseDomainStore.CreateAsync();
                IEnumerable<string> workspacePaths = DomainManagerSettings.GetWorkspacePaths();
                IMapHolder mapHolder = MapContextProvider.Instance.ActiveContext;
                // The click is counted only after the store and paths load; if CreateAsync throws,
                // no click is recorded but the commit below still runs.
                StatisticsManager.IncreaseValue(ID, StatisticsPropertyType.Click);
                // The view model is disposed as soon as ShowDialog returns, so nothing may use it
                // after the window closes.
                using (DomainManagerViewModel dataContext = new DomainManagerViewModel(domainStore, workspacePaths, mapHolder))
                {
                    DomainManagerWindow window = new DomainManagerWindow
                    {
                        DataContext = dataContext,
                        Owner = Application.Current.MainWindow
                    };
                    StatisticsManager.BeginSetElapsedTimeValue(ID, StatisticsPropertyType.OpenTime);
                    bool flag = !XtSingleton<BehaviorSettings>.Instance.View.ShowLeftPanelInDialogs;
                    if (flag)
                        StatisticsManager.SetValue(ID, StatisticsPropertyType.ShowWithoutLeftPanel, (object) flag);
                    WindowPersistence.ShowDialog(ID, window);
                }
            }
            finally
            {
                StatisticsManager.CommitProperties(ID, false);
            }
        }
    }
}
