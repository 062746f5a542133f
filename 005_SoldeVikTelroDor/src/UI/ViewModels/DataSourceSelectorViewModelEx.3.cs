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
    private void FavoritesSelectionChanged(object sender, EventArgs e)
    {
        var selected = (Favorites?.SelectedItem as DataSourceItem)?.Value;

        CheckIfFavorite(selected);
    }

    private void IsFavorite_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (sender is DataSourceItem item)
        {
            IsFavorite = item.IsFavorite;
        }
    }

    public ICommand ClearContentCommand => new RelayCommand(_ => { Value = string.Empty; }, x => true);

    public override Task SaveToHistory()
    {
        return _dataSourceParameter.SaveToHistory();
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
            if (ShowAddToFavoritesCommand == true)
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
            var selected = (Favorites.SelectedItem as DataSourceItem)?.Value;

            if (selected == null)
            {
                return;
            }

            Favorites.ClearSelection();

            var newItem = new DataSourceItem(selected);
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

        return Favorites?.SelectedItem == null && History?.SelectedItem == null;
    }

    protected override void OnParameterValidated(IParameter parameter, IMessageLog validationResult)
    {
        RefreshHistory();
    }

    protected override void Dispose(bool disposing)
    {
        if (!IsDisposed && disposing)
        {
            if (TOCView is { } e)
            {
                e.SelectionChangedByEnterOrLeftClick -= OnTocSelectionChangedByEnterOrLeftClick;
            }

            if (LocationsView is { } l)
            {
                l.SelectionChanged -= OnLocationSelectionChanged;
            }

            if (History is { } h)
            {
                h.SelectionChanged -= HistorySelectionChanged;
                ToggleIsFavoritePropertyChangedEvent(h.SelectedItem as DataSourceItem, false);
                h.ResetFilter();
            }

            if (Favorites is { } f)
            {
                f.SelectionChanged -= FavoritesSelectionChanged;

                foreach (var item in f.Items)
                {
                    ToggleIsFavoritePropertyChangedEvent(item, false);
                }

                f.ResetFilter();
            }

            if (Parameter is { } parameter)
            {
                parameter.DependentParameterChanged -= Parameter_DependentParameterChanged;
            }
        }

        base.Dispose(disposing);
    }

    private void UpdateChangedBy(DataSourceChangedByType changedBy)
    {
        if (ChangedByStatisticsProperty is { } meta)
        {
            StatIncrement(meta, changedBy);
        }
    }

    private void InitializeHistory()
    {
        if (History != null)
        {
            History.SelectionChanged -= HistorySelectionChanged;
        }

        History = new();
        History.SelectionChanged += HistorySelectionChanged;
    }

    private void IntitializeFavorites()
    {
        if (Favorites != null)
        {
            Favorites.SelectionChanged -= FavoritesSelectionChanged;
        }

        Favorites = new();
        Favorites.SelectionChanged += FavoritesSelectionChanged;
    }

    private void CheckIfFavorite(string? value)
    {
        _preventDataSourcePathChanging++;

        try
        {
            ResetTocSelectedItem();

            ToggleIsFavoritePropertyChangedEvent(History.SelectedItem as DataSourceItem, false);
            ToggleIsFavoritePropertyChangedEvent(Favorites.SelectedItem as DataSourceItem, false);

            History.SelectedItem =
                History.Items.FirstOrDefault(item => item.Value == value);
            Favorites.SelectedItem =
                Favorites.Items.FirstOrDefault(item => item.Value == value);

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
        if (TOCView is { } t)
        {
            t.SelectedItem = null;
        }
    }

    private Task Validate()
    {
        return ((ToolParameter2)_dataSourceParameter).ValidateParameters();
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

            _dataSourceParameter.FavoriteDatasets = newList;
        });
    }
}
