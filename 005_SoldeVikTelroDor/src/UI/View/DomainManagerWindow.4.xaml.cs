using System;
using System.ComponentModel;
using System.Windows;
using SoldeVik.TelroDor;
using SoldeVik.TelroDor.Internal;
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
        protected override async void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (e.Cancel)
            {
                return;
            }
            if (_forceClose)
            {
                DetachEvents();
                return;
            }

            var projVm = DomainManagerViewModel;
            
            if(projVm is null) return;

            if (projVm.IsBusy)
            {
                e.Cancel = true;
                return;
            }

            var dlg = await this.GetCurrentDialogAsync<BaseMetroDialog>();
            if (dlg is not null)
            {
                if(dlg.IsVisible)
                {
                    e.Cancel = true;
                    return;
                }
            }

            var hasDomainChanges = projVm.HasUnsavedDomainChanges;
            var hasAssignmentChanges = projVm.HasUnsavedAssignmentChanges;
            if (hasDomainChanges || hasAssignmentChanges)
            {
                e.Cancel = true;
                MessageDialogResult result = await ShowSaveChangesDialogAsync();
                if (result == MessageDialogResult.FirstAuxiliary)
                {
                    e.Cancel = true;
                    return;
                }

                if (result == MessageDialogResult.Affirmative)
                {
                    if (!await SaveChangesAsync())
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                CloseWindow(true);
            }

            if (!e.Cancel)
            {
                DetachEvents();
                projVm.Dispose();
            }
        }

        private async void ImportRangeValuesFromTable_OnClick(object sender, RoutedEventArgs e)
        {
            DomainManagerViewModel viewModel = DomainManagerViewModel;
            if (viewModel == null || viewModel.IsBusy)
                return;
            var domain = viewModel.SelectedDomain;
            if (domain == null || domain.DomainType != Enums.DomainType.Range)
                return;
            if (viewModel.Model.HasUnsavedChanges || domain.IsNew)
            {
                await this.ShowMessageAsync(viewModel.Title, Strings.DlgMsg_RangeImportRequiresSavedDomain,
                    MessageDialogStyle.Affirmative, null);
                return;
            }

            viewModel.IsBusy = true;
            try
            {
                RangeDomainImpl rangeDomainDef = (RangeDomainImpl)DomainDefinition.Create(viewModel.Model,
                    Enums.DomainType.Range, null);
                rangeDomainDef.Name = domain.Name;
                rangeDomainDef.Description = domain.Description;
                rangeDomainDef.FieldType = domain.Model.FieldType;
                rangeDomainDef.MergePolicy = domain.MergePolicy;
                rangeDomainDef.SplitPolicy = domain.SplitPolicy;
                rangeDomainDef.OriginalName = domain.OriginalName;
                rangeDomainDef.MinValue = domain.MinValue;
                rangeDomainDef.MaxValue = domain.MaxValue;

                Table2RangeValuesTool rangeTool = new Table2RangeValuesTool(rangeDomainDef);
                await rangeTool.InitializeAsync();
                using (var importViewModel = new ImportRangeValuesFromTableViewModel(rangeTool, viewModel.SelectedWorkspace))
                {
                    if (!ShowImportRangeValuesDialog(importViewModel))
                        return;
                    domain.MinValue = rangeDomainDef.MinValue;
                    domain.MaxValue = rangeDomainDef.MaxValue;
                }
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
            }
            finally
            {
                viewModel.IsBusy = false;
                ToolStatistics.RecordEnd(XtSingleton<Table2RangeValuesTool>.Instance.ToolId, false);
            }
        }

        private async void SaveAndClose_OnClick(object sender, RoutedEventArgs e)
        {
            if (DomainManagerViewModel.HasUnsavedChanges && !await SaveChangesAsync())
                return;
            CloseWindow(false);
        }

        private async void OnDatabasePathSelected(object sender, DatabasePathSelectedEventArgs e)
        {
            await DatabasePathChanged(e.DatabasePath);
        }
    }
}
