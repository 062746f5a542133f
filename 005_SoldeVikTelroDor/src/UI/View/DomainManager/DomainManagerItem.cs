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
                IMapHolder mapHolder = MapHolderFactory.Create(MapView.Active);
                this.Statist((Tool)this, StatisticsPropertyType.Click);
                using (DomainManagerViewModel dataContext = new DomainManagerViewModel(domainStore, workspacePaths, mapHolder))
                {
                    DomainManagerWindow window = new DomainManagerWindow
                    {
                        DataContext = dataContext,
                        Owner = Application.Current.MainWindow
                    };
                    this.Statist((Tool)this, StatisticsPropertyType.OpenTime);
                    bool flag = !DomainManagerSettings.ShowLeftPanel;
                    if (flag)
                        this.StatistUpdate((Tool)this, StatisticsPropertyType.ShowWithoutLeftPanel, (object) flag);
                    this.ShowWindow(window);
                }
            }
            finally
            {
                this.StatistFinished((Tool)this);
            }
        }
    }
}
