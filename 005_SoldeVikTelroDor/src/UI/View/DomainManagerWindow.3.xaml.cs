using System.ComponentModel;
using System.Runtime.CompilerServices;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.DomainManager;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Utilities;
using Popup = System.Windows.Controls.Primitives.Popup;

namespace SoldeVik.TelroDor.UI.View
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms;
    using ArcGIS.Desktop.Catalog;
    using ArcGIS.Desktop.Core;
    using ArcGIS.Desktop.Framework.Dialogs;
    using ArcGIS.Desktop.Framework.Utilities;
    using ArcGIS.Desktop.Mapping;
    using Microsoft.Win32;
    using MahApps.Metro.Controls;
    using MahApps.Metro.Controls.Dialogs;
    using ViewModels;

    /// <summary>
    /// Interaction logic for DomainManagerWindow.xaml
    /// </summary>
    public partial class DomainManagerWindow : MetroWindow, IScreenshotSource
    {
        private async void ToTable_Click(object sender, RoutedEventArgs e)
        {
            // check for valid DomainManagerViewModel
            DomainManagerViewModel vm = DataContext as DomainManagerViewModel;
            if (vm == null || vm.IsBusy)
                return;

            vm.IsBusy = true;

            try
            {
                DomainDefinition domain = vm.SelectedItem.Model;
                DomainValues2TableTool tool = new DomainValues2TableTool(domain);

                // run tool
                await tool.ExecuteAsync();

                using (ExportDomainToTableViewModel etvm = new ExportDomainToTableViewModel(tool, vm.Workspace))
                {
                    ShowToolDialog(etvm);
                }
            }
            catch (Exception ex)
            {
                ex.Log(Localization.Resx.GetString("UnhandledException"));
            }
            finally
            {
                vm.IsBusy = false;
                StatisticsTracker.RecordEnd(XtSingleton<DomainValues2TableTool>.Instance.StatisticsKey, false);
            }
        }

        private async void DomainUsage_Click(object sender, RoutedEventArgs e)
        {
            StatisticsTracker.RecordStart(StatisticsKey, StatisticsPropertyType.ShowDomainUsage);
            unloadSubscription?.Cancel();

            // check for valid DomainManagerViewModel
            DomainManagerViewModel vm = DataContext as DomainManagerViewModel;
            if (vm == null || vm.IsBusy)
                return;

            DomainDefinition domain = vm.SelectedItem?.Model;
            if (domain == null || !domain.ExistsInDatabase)
                return;

            string domainName = domain.Name;
            DomainUsageRootViewModel usageRoot = vm.DomainUsage;
            usageRoot.NotifyPropertyChanged(DomainUsageRootViewModel.PropertyNames.DomainName);
            usageRoot.Items.Clear();
            usageRoot.IsLoaded = true;
            DomainDatasetCatalog catalog = vm.Model.DatasetCatalog;

            foreach (Dataset cached in catalog.GetCachedDatasets(domainName))
            {
                usageRoot.Items.Add(usageRoot.CreateItem(cached));
            }

            if (catalog.IsComplete)
                return;

            vm.IsSearchingUsage = true;

            try
            {
                Popup popup = TreeHelper.FindChildren<Popup>((PopupButton)sender, true).FirstOrDefault();
                unloadSubscription = new DomainUsageSearch(popup);

                Dataset dataset;
                while ((dataset = await catalog.FindNextDatasetAsync(domainName, unloadSubscription)) != null)
                {
                    usageRoot.Items.Add(usageRoot.CreateItem(dataset));
                }
            }
            catch (Exception ex)
            {
                ex.Log(Localization.Resx.GetString("UnhandledException"));
            }
            finally
            {
                vm.IsSearchingUsage = false;
                unloadSubscription?.Cancel();
            }
        }

        private async void FromTable_Click(object sender, RoutedEventArgs e)
        {
            // check for valid DomainManagerViewModel
            DomainManagerViewModel vm = DataContext as DomainManagerViewModel;
            if (vm == null || vm.IsBusy)
                return;

            DomainViewModel dm = (vm.SelectedItem as DomainViewModel);
            if ((dm == null) || (dm.DomainType != Enums.DomainType.CodedValue))
                return;

            if (vm.Model.IsDirty || dm.IsDirty)
            {
                await this.ShowMessageAsync(vm.WindowTitle, Localization.Resx.DomainIsDirty, MessageDialogStyle.Affirmative, null);
                return;
            }

            vm.IsBusy = true;

            try
            {
                CodedValueDomain2 codedValues = (CodedValueDomain2)vm.Model.CreateDomain(Enums.DomainType.CodedValue, null);
                codedValues.Description = dm.Description;
                codedValues.FieldType = dm.FieldType;
                codedValues.ExistsInDatabase = dm.Model.ExistsInDatabase;
                codedValues.SplitPolicy = dm.SplitPolicy;
                codedValues.Name = dm.Name;
                codedValues.MergePolicy = dm.MergePolicy;

                foreach (CodedValueEntryViewModel entry in dm.CodedValues)
                {
                    codedValues.AddCode(entry.Value, entry.Name);
                }

                Table2CodedValuesTool tool = new Table2CodedValuesTool(codedValues);

                // run tool
                await tool.ExecuteAsync();

                using (ImportCodedValuesFromTableViewModel itvm = new ImportCodedValuesFromTableViewModel(tool, vm.Workspace))
                {
                    if (!ShowToolDialog(itvm))
                    {
                        return;
                    }

                    dm.CodedValues.Clear();
                    for (int i = 0; i < codedValues.CodeCount; i++)
                    {
                        (object value, string name) = codedValues.GetCode(i);
                        dm.CodedValues.Add(new CodedValueEntryViewModel() { Value = value, Name = name });
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Log(Localization.Resx.GetString("UnhandledException"));
            }
            finally
            {
                vm.IsBusy = false;
                StatisticsTracker.RecordEnd(XtSingleton<Table2CodedValuesTool>.Instance.StatisticsKey, false);
            }
        }
    }
}
