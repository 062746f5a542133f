/*
 * Keeps this selector's event wiring and source list in step. The history and favorites lists are
 * rebuilt on demand, with the old list unhooked before the new one is hooked. Each data source
 * view model is added to or removed from DataSources together with its PropertyChanged handler.
 * Property and collection changes are relayed as change notifications, and errors from every
 * failing source are gathered into one text.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels;

public sealed partial class DataSourceMultipleSelectorViewModel : ParameterPageViewModel, IHistoryViewModel
{
    /// <summary>
    /// The old History is unhooked before it is replaced so it can no longer call
    /// OnDataSourcesRefreshed, and a repeated call does not leave a second handler behind.
    /// </summary>
    private void AttachHandlers()
    {
        if (History != null)
        {
            History.SelectionChanged -= OnDataSourcesRefreshed;
        }

        History = ItemListControlViewModel.CreateHistory();
        History.SelectionChanged += OnDataSourcesRefreshed;
    }

    /// <summary>
    /// Favorites is rebuilt the same way, and then each of its items is subscribed for property
    /// changes.
    /// </summary>
    private void RefreshItems()
    {
        if (Favorites != null)
        {
            Favorites.SelectionChanged -= OnSourceChangedAsync;
        }

        Favorites = ItemListControlViewModel.CreateFavorites();
        Favorites.SelectionChanged += OnSourceChangedAsync;

        foreach (DataSourceItem i in Favorites.Items)
        {
            SubscribeItem(i, true);
        }
    }

    /// <summary>
    /// A null item is skipped. The same property name filter is used for adding and removing, so a
    /// removal matches the earlier subscription.
    /// </summary>
    private void SubscribeItem(DataSourceItem item, bool subscribe)
    {
        if (item == null)
        {
            return;
        }

        if (subscribe)
        {
            PropertyChangedEventManager.AddHandler(item, OnItemPropertyChangedAsync, StringResourceDecoder.Decrypt("", 57563));
            return;
        }

        PropertyChangedEventManager.RemoveHandler(item, OnItemPropertyChangedAsync, StringResourceDecoder.Decrypt("", 57563));
    }

    private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        OnPropertyChanged(nameof(Complete), nameof(Error));
    }

    private bool IsFavorite(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return false;
        }

        // The match is exact and ordinal on Value, and a null or empty path is never a favorite.
        return Favorites.Items.Any(fav => fav.Value == path);
    }

    private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Once the parameter text changes, neither list's selection is cleared until both have
        // been set to null.
        if (string.Equals(e.PropertyName, PropertyNames2.Parameter.ValueAsText, StringComparison.Ordinal))
        {
            History.SelectedItem = null;
            Favorites.SelectedItem = null;
        }

        if (string.Equals(e.PropertyName, PropertyNames2.Parameter.Enabled, StringComparison.Ordinal))
        {
            OnPropertyChanged(StringResourceDecoder.Decrypt("", 62660));
        }
    }

    private void AddSource(SingleDataSourceViewModel viewModel)
    {
        viewModel.PropertyChanged += OnPropertyChanged2;
        DataSources.Add(viewModel);
    }

    private void RemoveSource(SingleDataSourceViewModel viewModel)
    {
        IDataSource source = viewModel?.DataSource;
        if (source == null)
        {
            return;
        }

        // The handler is detached even when the view model then stays in DataSources.
        viewModel.PropertyChanged -= OnPropertyChanged2;
        // The view model is removed only when dataSource.ContainsIndex accepts the position of its
        // source within dataSource.Sources.
        int index = dataSource.Sources.ToList().IndexOf(source);
        if (dataSource.ContainsIndex(index))
        {
            DataSources.Remove(viewModel);
        }
    }

    private void DetachAllSources()
    {
        // Handlers are detached before clearing so the discarded view models stop raising into
        // this one.
        foreach (SingleDataSourceViewModel source in DataSources)
        {
            source.PropertyChanged -= OnPropertyChanged2;
        }

        DataSources.Clear();
        dataSource.Clear();
    }

    private string GetError()
    {
        List<string> errors = new();
        foreach (SingleDataSourceViewModel source in DataSources.Where(s => s.HasErrors))
        {
            foreach (ViewModelMessage message in source.Messages.GetErrors())
            {
                // Each line is the source path, a separator and the message. The lines are joined
                // with newlines, giving an empty string when no source has errors.
                errors.Add(string.Concat(source.DataSourcePath, StringResourceDecoder.Decrypt("", 60340), message.Message));
            }
        }

        return string.Join(Environment.NewLine, errors);
    }

    private void HandleSourceChange(object parameter)
    {
        // A parameter that is not a SingleDataSourceViewModel is ignored. Any exception is logged
        // and not rethrown.
        try
        {
            if (parameter is SingleDataSourceViewModel source)
            {
                RemoveSource(source);
            }
        }
        catch (Exception e)
        {
            Log.Error(e, StringResourceDecoder.Decrypt("", 61100));
        }
    }
}
