/*
 * Handles two window button clicks. Importing range values needs a saved range domain with no
 * pending model changes. It builds a separate range definition copied from the selected domain,
 * lets a wizard run the table tool against that copy, and writes back only the new minimum and
 * maximum when the wizard is accepted. The view model's IsBusy flag blocks a second import while
 * one runs. Saving applies pending changes and then refreshes the domain list.
 */
using System;
using System.ComponentModel;
using System.Windows;
using SoldeVik.TelroDor;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Logging;
using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.UI.View
{
    /// <summary>
    /// Interaction logic for DomainManagerWindow.xaml
    /// </summary>
    public partial class DomainManagerWindow
    {
        private async void ImportRangeValuesFromTable_OnClick(object sender, RoutedEventArgs e)
        {
            DomainManagerViewModel viewModel = ViewModel;
            if (viewModel == null || viewModel.IsBusy)
                return;
            var domain = viewModel.SelectedDomain;
            if (domain == null || domain.Type != Enums.DomainType.Range)
                return;
            // Unsaved changes or a domain not yet stored in the database stop the import with a
            // message, before IsBusy is set.
            if (viewModel.Model.HasChanges() || !domain.ExistsInDatabase)
            {
                await this.ShowMessageAsync(viewModel.Caption, SoldeVik.TelroDor.Properties.Resources.DomainIsDirty,
                    MessageDialogStyle.Affirmative, null);
                return;
            }

            viewModel.IsBusy = true;
            try
            {
                // The tool works on this copy, so a cancelled wizard leaves the selected domain
                // untouched.
                RangeDomainImpl rangeDomainDef = (RangeDomainImpl)viewModel.Model.CreateDomain(Enums.DomainType.Range, null);
                rangeDomainDef.Name = domain.Name;
                rangeDomainDef.Description = domain.Description;
                rangeDomainDef.FieldType = domain.Model.FieldType;
                rangeDomainDef.MergePolicy = domain.MergePolicy;
                rangeDomainDef.SplitPolicy = domain.SplitPolicy;
                rangeDomainDef.OriginalName = domain.Model.OriginalName;
                rangeDomainDef.MinValue = domain.MinValue;
                rangeDomainDef.MaxValue = domain.MaxValue;

                Table2RangeValuesTool rangeTool = new Table2RangeValuesTool(rangeDomainDef);
                await rangeTool.Initialize();
                using (var importViewModel = new ImportRangeValuesFromTableViewModel(rangeTool, viewModel.MapSource))
                {
                    if (!ShowToolWizard(importViewModel))
                        return;
                    // Only MinValue and MaxValue are copied back, and any other property edited on
                    // the copy is dropped.
                    domain.MinValue = rangeDomainDef.MinValue;
                    domain.MaxValue = rangeDomainDef.MaxValue;
                }
            }
            catch (Exception exception)
            {
                // Errors from initialization or the wizard are logged rather than shown to the
                // user.
                Logger.Error(exception);
            }
            finally
            {
                // Runs on success, cancellation and error alike, so the window is not left busy.
                viewModel.IsBusy = false;
                StatisticsManager.CommitProperties(XtSingleton<Table2RangeValuesTool>.Instance.Name, false);
            }
        }

        private async void SaveAndClose_OnClick(object sender, RoutedEventArgs e)
        {
            // The list is refreshed even when nothing was pending.
            if (ViewModel.HasPendingChanges)
                await ViewModel.ApplyChanges(new ViewModelProgressReporter(ViewModel));
            RefreshDomainList(false);
        }
    }
}
