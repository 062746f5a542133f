/*
 * Handles three actions of the domain manager window: exporting the selected domain's values to a
 * table, listing the datasets that use the selected domain, and replacing a coded-value domain's
 * entries from a table. Each handler reads the DomainManagerViewModel from DataContext and returns
 * early if it is missing or busy. The export and import handlers hold IsBusy for their whole run
 * and commit tool statistics in finally. The usage search shares the unloadSubscription field,
 * disposing any earlier reporter before it starts and again when it ends.
 */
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

            // IsBusy is set before the first await, so a second click during Initialize or the
            // wizard fails the check above; finally always clears it.
            vm.IsBusy = true;

            try
            {
                DomainDefinition domain = vm.SelectedDomain.Model;
                DomainValues2TableTool tool = new DomainValues2TableTool(domain);

                // run tool
                await tool.Initialize();

                // The wizard view model is disposed when the wizard closes; the result of
                // ShowToolWizard is not used here.
                using (ExportDomainToTableViewModel etvm = new ExportDomainToTableViewModel(tool, vm.MapSource))
                {
                    ShowToolWizard(etvm);
                }
            }
            catch (Exception ex)
            {
                ex.Report("UnhandledException");
            }
            finally
            {
                vm.IsBusy = false;
                // Statistics are committed under the name of the shared XtSingleton instance, not
                // the local tool, even when the export failed.
                StatisticsManager.CommitProperties(XtSingleton<DomainValues2TableTool>.Instance.Name, false);
            }
        }

        private async void DomainUsage_Click(object sender, RoutedEventArgs e)
        {
            // The counter is raised before any validation, so clicks that return early still
            // count.
            StatisticsManager.IncreaseValue(StatisticsKey, StatisticsPropertyType.ShowDomainUsage);
            // A reporter left from an earlier search is disposed first, even if this click then
            // returns early.
            unloadSubscription?.Dispose();

            // check for valid DomainManagerViewModel
            DomainManagerViewModel vm = DataContext as DomainManagerViewModel;
            if (vm == null || vm.IsBusy)
                return;

            DomainDefinition domain = vm.SelectedDomain?.Model;
            if (domain == null || !domain.IsEnabled)
                return;

            string domainName = domain.Name;
            DomainUsageRootViewModel usageRoot = vm.DomainUsage;
            // Raising the DomainName change refreshes bindings for the new domain before the item
            // list is rebuilt.
            usageRoot.OnPropertyChanged(DomainUsageRootViewModel.PropertyNames.DomainName);
            usageRoot.Items.Clear();
            usageRoot.IsLoaded = true;
            DomainDatasetCatalog catalog = vm.Model.CurrentSelection;

            // Datasets already cached in the catalog for this domain are listed at once, before
            // any loading.
            foreach (Dataset cached in catalog.GetDatasetsNamed(domainName))
            {
                usageRoot.Items.Add(usageRoot.CreateItem(cached));
            }

            // When IsIndexInRange is true, only the cached results are shown and no search is
            // started.
            if (catalog.IsIndexInRange)
                return;

            // This handler flags its work with IsSearchingForUsages, not IsBusy.
            vm.IsSearchingForUsages = true;

            try
            {
                // The progress reporter is bound to the first Popup found inside the clicked
                // PopupButton.
                Popup popup = TreeHelper.FindChildren<Popup>((PopupButton)sender, true).FirstOrDefault();
                unloadSubscription = new PopupProgressReporter(popup);

                Dataset dataset;
                // LoadDatasetAsync is called again and again until it returns null, and each
                // dataset is added as it arrives.
                while ((dataset = await catalog.LoadDatasetAsync(domainName, unloadSubscription)) != null)
                {
                    usageRoot.Items.Add(usageRoot.CreateItem(dataset));
                }
            }
            catch (Exception ex)
            {
                ex.Report("UnhandledException");
            }
            finally
            {
                vm.IsSearchingForUsages = false;
                unloadSubscription?.Dispose();
            }
        }

        private async void FromTable_Click(object sender, RoutedEventArgs e)
        {
            // check for valid DomainManagerViewModel
            DomainManagerViewModel vm = DataContext as DomainManagerViewModel;
            if (vm == null || vm.IsBusy)
                return;

            DomainViewModel dm = (vm.SelectedDomain as DomainViewModel);
            // Only coded-value domains can be filled from a table.
            if ((dm == null) || (dm.Type != Enums.DomainType.CodedValue))
                return;

            // Unsaved changes in the model or in this domain block the import; the user is told
            // and nothing changes.
            if (vm.Model.HasChanges() || dm.NeedsSave)
            {
                await this.ShowMessageAsync(vm.Caption, SoldeVik.TelroDor.Properties.Resources.DomainIsDirty, MessageDialogStyle.Affirmative, null);
                return;
            }

            vm.IsBusy = true;

            try
            {
                // A new coded-value domain copies the selected domain's properties and current
                // entries, so the tool starts from the existing values.
                CodedValueDomain2 codedValues = (CodedValueDomain2)vm.Model.CreateDomain(Enums.DomainType.CodedValue, null);
                codedValues.Description = dm.Description;
                codedValues.FieldType = dm.FieldType;
                codedValues.IsEnabled = dm.Model.IsEnabled;
                codedValues.SplitPolicy = dm.SplitPolicy;
                codedValues.Name = dm.Name;
                codedValues.MergePolicy = dm.MergePolicy;

                foreach (CodedValueEntryViewModel entry in dm.Entries)
                {
                    codedValues.AddEntry(entry.Code, entry.Description);
                }

                Table2CodedValuesTool tool = new Table2CodedValuesTool(codedValues);

                // run tool
                await tool.Initialize();

                using (ImportCodedValuesFromTableViewModel itvm = new ImportCodedValuesFromTableViewModel(tool, vm.MapSource))
                {
                    // Returning here still runs finally, which resets IsBusy and commits
                    // statistics, and leaves dm.Entries unchanged.
                    if (!ShowToolWizard(itvm))
                    {
                        return;
                    }

                    // The entries are replaced in index order, e.g. a domain with 3 codes adds
                    // indexes 0, 1 and 2.
                    dm.Entries.Clear();
                    for (int i = 0; i < codedValues.Count; i++)
                    {
                        (object value, string name) = codedValues.GetCodeAndName(i);
                        dm.Entries.Add(new CodedValueEntryViewModel() { Code = value, Description = name });
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are reported here and not rethrown, since an exception escaping an async
                // void handler does not reach its caller.
                ex.Report("UnhandledException");
            }
            finally
            {
                vm.IsBusy = false;
                StatisticsManager.CommitProperties(XtSingleton<Table2CodedValuesTool>.Instance.Name, false);
            }
        }
    }
}
