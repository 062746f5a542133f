/*
 * Keeps the data source path in step with two item lists, favorites and history, and lets the user
 * add the current path to favorites or remove it. Choosing a favorite sets the path.
 * CheckIfFavorite then looks that value up in both lists, selects the matches and derives
 * IsFavorite. A counter blocks the selection handler while those selections are set from code, so
 * it does not feed back into the path. Weak PropertyChanged subscriptions copy a selected item's
 * IsFavorite into the view model. They are detached before the selection moves and on dispose,
 * when both lists are saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels;

public partial class DataSourceSelectorViewModelEx : ParameterPageViewModel, IHistoryViewModel
{
    /// <summary>
    /// The path is only set when no CheckIfFavorite call is running, because that method changes
    /// Favorites.SelectedItem itself and would re-enter here. The popup closes only if
    /// SetDataSourcePath returns true. CheckIfFavorite runs in every case so both lists follow the
    /// chosen value.
    /// </summary>
    private async void FavoritesSelectionChanged(object sender, EventArgs e)
    {
        var selected = (Favorites?.SelectedItem as DataSourceItem)?.Value;

        if (_preventDataSourcePathChanging == 0 && selected != null && await SetDataSourcePath(selected))
        {
            IsFavoritesPopupOpen = false;
            UpdateChangedBy(DataSourceChangedByType.Favorites);
        }

        CheckIfFavorite(selected);
    }

    private void IsFavorite_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (sender is DataSourceItem item)
        {
            IsFavorite = item.IsFavorite;
        }
    }

    public ICommand ClearContentCommand => new RelayCommand(_ => { DataSourcePath = string.Empty; }, x => true);

    public override Task SaveToHistory()
    {
        string path = DataSourcePath;
        if (!_dataSourceParameter.Enabled || string.IsNullOrEmpty(path))
        {
            return Task.CompletedTask;
        }

        // Matching is case-insensitive in the current culture, so "C:\Data" and "c:\data" count as
        // one entry. An existing entry is kept as is and only gets reselected below.
        var item = History.Items.FirstOrDefault(i => string.Equals(i.Value, path, StringComparison.CurrentCultureIgnoreCase));
        if (item == null)
        {
            History.Add(new DataSourceItem { Name = path, Value = path, IsFavorite = IsFavorite });
        }

        CheckIfFavorite(path);
        return Task.CompletedTask;
    }

    private void ToggleIsFavoritePropertyChangedEvent(DataSourceItem item, bool subscribe)
    {
        if (item == null)
        {
            return;
        }

        if (subscribe)
        {
            PropertyChangedEventManager.AddHandler(item, IsFavorite_PropertyChanged, nameof(DataSourceItem.IsFavorite));
        }
        else
        {
            PropertyChangedEventManager.RemoveHandler(item, IsFavorite_PropertyChanged, nameof(DataSourceItem.IsFavorite));
        }
    }

    public AsyncProperties.AsyncProperty<bool> ShowAddToFavoritesCommand { get; }

    /// <summary>
    /// Polls every 100 ms until both lists expose Items, with no timeout. The result is true when
    /// no favorite is selected, meaning the toggle offers "add".
    /// </summary>
    private async Task<bool> GetShowAddToFavoritesCommand()
    {
        for (; ; )
        {
            if (Favorites?.Items != null && History?.Items != null)
            {
                break;
            }

            await Task.Delay(100);
        }

        return Favorites?.SelectedItem == null;
    }

    public IAsyncCommand ToggleIsFavoriteCommand
        => _toggleIsFavoriteCommand ??= CommandBase.CreateAsyncCommand<object>(async _ =>
        {
            // Chooses add or remove from the last value ShowAddToFavoritesCommand computed, not
            // from a fresh check.
            if (ShowAddToFavoritesCommand.Value)
            {
                await AddToFavorites();
            }
            else
            {
                await RemoveFromFavorites();
            }
        }, null, null, false);

    private async Task AddToFavorites()
    {
        if (Favorites == null)
        {
            return;
        }

        await QueuedTask.Run(async () =>
        {
            var selected = DataSourcePath;

            if (string.IsNullOrEmpty(selected))
            {
                return;
            }

            // Clears the selection first so the new item ends up as the only selected favorite.
            // The item is subscribed before it is added, so Dispose can detach it along with every
            // other favorite.
            Favorites.ClearSelection();

            var newItem = new DataSourceItem { Name = selected, Value = selected, IsFavorite = true };
            ToggleIsFavoritePropertyChangedEvent(newItem, true);

            Favorites.Add(newItem);
            Favorites.SelectedItem = newItem;

            await UpdateIsFavorite();
        });
    }

    private Task RemoveFromFavorites()
    {
        if (Favorites == null)
        {
            return Task.CompletedTask;
        }

        return QueuedTask.Run(async () =>
        {
            var selected = (Favorites.SelectedItem as DataSourceItem)?.Value;

            if (selected == null)
            {
                return;
            }

            // Uses exact, case-sensitive equality, unlike the case-insensitive check in
            // UpdateIsFavorite. If nothing matches, itemToRemove is null and the unsubscribe call
            // below returns early.
            var itemToRemove = Favorites.Items.FirstOrDefault(item => item.Value == selected);

            ToggleIsFavoritePropertyChangedEvent(itemToRemove, false);
            Favorites.Remove(itemToRemove);

            await UpdateIsFavorite();
        });
    }

    public AsyncProperties.AsyncProperty<bool> ShowDatasetInfoCommand { get; private set; }

    private async Task<bool> GetShowDatasetInfoCommand()
    {
        for (; ; )
        {
            if (Favorites?.Items != null && History?.Items != null)
            {
                break;
            }

            await Task.Delay(100);
        }

        // Returns true only when neither list has a selection.
        return Favorites?.SelectedItem == null && History?.SelectedItem == null;
    }

    /// <summary>
    /// Any parameter that finishes validation triggers a history refresh.
    /// </summary>
    protected override void OnParameterValidated(IParameter parameter, IMessageLog validationResult)
    {
        RefreshHistory();
    }

    protected override void Dispose(bool disposing)
    {
        if (!IsDisposed && disposing)
        {
            if (MapContentViewModel is { } e)
            {
                e.SelectionChangedByEnterOrLeftClick -= OnTocSelectionChangedByEnterOrLeftClick;
            }

            if (LocationsViewModel is { } l)
            {
                l.Selected -= OnLocationSelectionChanged;
            }

            if (History is { } h)
            {
                h.SelectionChanged -= HistorySelectionChanged;
                // Only the history's selected item is detached, because CheckIfFavorite subscribes
                // history items only while they are selected. All favorites are detached below,
                // because AddToFavorites subscribes each item it adds.
                ToggleIsFavoritePropertyChangedEvent(h.SelectedItem as DataSourceItem, false);
                h.Save();
            }

            if (Favorites is { } f)
            {
                f.SelectionChanged -= FavoritesSelectionChanged;

                foreach (var item in f.Items)
                {
                    ToggleIsFavoritePropertyChangedEvent(item, false);
                }

                f.Save();
            }

            if (_dataSourceParameter is ToolParameter2 parameter)
            {
                parameter.HostChanged -= Parameter_DependentParameterChanged;
            }
        }

        base.Dispose(disposing);
    }

    private void UpdateChangedBy(DataSourceChangedByType changedBy)
    {
        if (ChangedByStatisticsProperty is { } meta)
        {
            InvokeStatisticsPropertyChanged(meta, changedBy);
        }
    }

    /// <summary>
    /// The handler is removed from the old list before it is replaced, so re-initialising leaves no
    /// handler on a discarded list. The same applies to IntitializeFavorites.
    /// </summary>
    private void InitializeHistory()
    {
        if (History != null)
        {
            History.SelectionChanged -= HistorySelectionChanged;
        }

        History = ItemListControlViewModel.CreateHistory();
        History.SelectionChanged += HistorySelectionChanged;
    }

    private void IntitializeFavorites()
    {
        if (Favorites != null)
        {
            Favorites.SelectionChanged -= FavoritesSelectionChanged;
        }

        Favorites = ItemListControlViewModel.CreateFavorites();
        Favorites.SelectionChanged += FavoritesSelectionChanged;
    }

    private void CheckIfFavorite(string? value)
    {
        // This is a counter rather than a flag, so nested calls only re-enable path changes once
        // the outermost call ends. The finally block decrements it even if a step throws.
        _preventDataSourcePathChanging++;

        try
        {
            ResetTocSelectedItem();

            // The old selections are unsubscribed before the selection moves, so only the items
            // selected at the end stay subscribed.
            ToggleIsFavoritePropertyChangedEvent(History.SelectedItem as DataSourceItem, false);
            ToggleIsFavoritePropertyChangedEvent(Favorites.SelectedItem as DataSourceItem, false);

            // Uses ordinal == comparison. For example, the value "c:\data" selects no entry stored
            // as "C:\Data", and a null value clears both selections.
            History.SelectedItem =
                History.Items.FirstOrDefault(item => item.Value == value);
            Favorites.SelectedItem =
                Favorites.Items.FirstOrDefault(item => item.Value == value);

            // IsFavorite is true only if a favorite matched exactly. UpdateIsFavorite may later
            // set it by a case-insensitive match instead.
            IsFavorite = Favorites.SelectedItem != null;

            ToggleIsFavoritePropertyChangedEvent(History.SelectedItem as DataSourceItem, true);
            ToggleIsFavoritePropertyChangedEvent(Favorites.SelectedItem as DataSourceItem, true);
        }
        finally
        {
            _preventDataSourcePathChanging--;
        }
    }

    private void ResetTocSelectedItem()
    {
        if (MapContentViewModel is { } t)
        {
            t.SelectedElement = null;
        }
    }

    private Task Validate()
    {
        // The direct cast throws InvalidCastException if the parameter is not a ToolParameter2.
        return ((ToolParameter2)_dataSourceParameter).Validate();
    }

    private async Task UpdateIsFavorite()
    {
        await QueuedTask.Run(() =>
        {
            if (Favorites == null)
            {
                return;
            }

            var newList = Favorites.Items
                                       .Select(item => item.Value)
                                       .ToList();

            // Recomputes IsFavorite from all favorite values, ignoring case in the current
            // culture.
            IsFavorite = newList.Contains(DataSourcePath, StringComparer.CurrentCultureIgnoreCase);
        });
    }
}
