/*
 * Handles three actions of the domain manager window: opening a database picked in a browser
 * dialog, editing the domain filters in a modal dialog, and reloading domain usages. The filter
 * editor works on clones of the current filters. It copies them back into the view model only when
 * the dialog returns true, then resets histories, refreshes the domains view and scrolls to its
 * current item. A usage reload cancels any earlier search held in loadSubscription before starting
 * a new one, and ReloadDomains starts that work without awaiting it.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;

using SoldeVik.TelroDor.MahApps.Metro.Controls;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.View
{
    public partial class DomainManagerWindow : MetroWindow, IScreenshotSource
    {
        private async void OnOpenDatabaseButtonClick(object sender, RoutedEventArgs e)
        {
            ItemBrowser itemBrowser = ItemBrowserDialog.Browse(StringResourceDecoder.Decrypt("", 58936), null, false);
            // Cancelling the browser leaves the window unchanged, and no database is opened.
            if (!itemBrowser.HasSelection)
            {
                return;
            }
            string path = itemBrowser.SelectedPath;
            await OpenDatabaseAsync(path);
        }

        private async void OnOpenFilterEditor(object sender, RoutedEventArgs e)
        {
            DomainManagerViewModel domainManagerViewModel = ViewModel;
            if (domainManagerViewModel == null)
            {
                return;
            }
            string text = null;
            try
            {
                try
                {
                    // Null entries are dropped and each filter is cloned, so edits made in the
                    // dialog leave the live filters untouched if it is cancelled.
                    ObservableCollection<DomainFilterViewModel> filters = new ObservableCollection<DomainFilterViewModel>(
                        domainManagerViewModel.DomainFilters.Where(a => a != null).Select(a => a.Clone()));

                    DomainManagerFilterWindow domainManagerFilterWindow = new DomainManagerFilterWindow();
                    domainManagerFilterWindow.Title = Strings.Actions + " — " + domainManagerViewModel.Title;
                    domainManagerFilterWindow.DataContext = new DomainFilterListViewModel(filters);
                    domainManagerFilterWindow.Owner = this;

                    // Any result other than true, including null, discards the edited copies; the
                    // finally block still runs on this return.
                    if (ToolKey.ShowDialog(domainManagerFilterWindow) != true)
                    {
                        return;
                    }

                    // The start event is recorded only when at least one filter ends up active.
                    if (filters.Any(a => a.IsActive))
                    {
                        StatisticsKey.RecordStart(StatisticsPropertyType.FilterDomainsByFilterEditor);
                    }
                    // The items are replaced in place, so the view model keeps the same collection
                    // instance.
                    domainManagerViewModel.DomainFilters.Clear();
                    foreach (DomainFilterViewModel filter in filters)
                    {
                        domainManagerViewModel.DomainFilters.Add(filter);
                    }
                    domainManagerViewModel.ResetHistories();

                    ICollectionView collectionView = domainManagerViewModel.DomainsView;
                    collectionView.Refresh();
                    // With no matching domains nothing is selected or scrolled; otherwise the
                    // first item becomes current if none is.
                    if (!collectionView.IsEmpty)
                    {
                        if (collectionView.CurrentItem == null)
                        {
                            collectionView.MoveCurrentToFirst();
                        }
                        if (collectionView.CurrentItem != null)
                        {
                            DomainListBox.ScrollIntoView(collectionView.CurrentItem);
                        }
                    }
                }
                catch (Exception ex)
                {
                    AgpUtil.ShowException(ex, "OnOpenFilterEditor");
                    // The text is kept so that the message dialog can be awaited after the finally
                    // block, outside the try.
                    text = ex.ToSafeString();
                }
            }
            finally
            {
                // Runs on every path, including the early return after a cancelled dialog.
                StatisticsKey.RecordEnd(false, Array.Empty<StatisticsPropertyType>());
            }
            if (!string.IsNullOrWhiteSpace(text))
            {
                await this.ShowMessageAsync(domainManagerViewModel.Title, text, MessageDialogStyle.Affirmative, null);
            }
        }

        private async Task ReloadDomainsAsync()
        {
            DomainManagerViewModel viewModel = ViewModel;
            // Skips the reload while the view model is busy or no database is open.
            if (viewModel == null || viewModel.IsBusy || !viewModel.IsDatabaseOpen)
            {
                return;
            }
            DomainUsageSearch previousSearch = loadSubscription;
            if (previousSearch != null)
            {
                // Cancelling the previous search before replacing the field means the field only
                // ever refers to the newest search.
                previousSearch.Cancel();
            }
            loadSubscription = new DomainUsageSearch(ViewModel);
            viewModel.IsLoadingUsages = true;
            await viewModel.Model.Geodatabase.FindDomainUsagesAsync(loadSubscription);
            // Usages are applied only after the search task completes, and the loading flag is
            // cleared after that.
            viewModel.UpdateDomainUsages();
            viewModel.IsLoadingUsages = false;
        }

        private async void ReloadDomains()
        {
            // Wraps the task for callers that cannot await it.
            await ReloadDomainsAsync();
        }
    }
}
