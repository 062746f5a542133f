/*
 * Keeps a list of per-source view models in step with an IDataSourceCollection model, with a
 * selection flag that mirrors membership in Model.Items. Data sources come in four ways: drops
 * from the model's drop target, the file or folder dialog, a typed path, and the selected map
 * content elements. All of them end in AddDataSources, which wraps each source as selected and
 * then revalidates. Edits on a wrapped item come back through its PropertyChanged: a path change
 * replaces the source in the model, and a selection change adds it to or removes it from
 * Model.Items. When the model is IValidatable, its Validated event pushes messages into every
 * item, and Dispose detaches the handlers attached here.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.Common.Dialogs;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.UI.ViewModels.MapContent;

namespace SoldeVik.TelroDor.UI.Tools.FindProjects
{
    public sealed class DataSourcesViewModel : BaseValidationViewModel<IDataSourceCollection>, IDisposable
    {
        /// <summary>
        /// Taken from the model once, because Dispose must unsubscribe from this same instance.
        /// </summary>
        private readonly IDataSourceDropTarget _handler;
        /// <summary>
        /// Null when the model is not IValidatable, and every Validate call uses ?., so
        /// revalidation is then skipped.
        /// </summary>
        private readonly IValidatable _validate;

        public bool UseIcons { get; set; } = true;

        public ObservableCollection<SingleDataSourceViewModel> DataSources { get; set; } = [];

        public DataSourcesViewModel(IDataSourceCollection helper)
        {
            Model = helper;
            _handler = Model.GetDropTarget();
            _handler.DataSourcesDropped += AddDataSources;

            // MapContent is only built when the model is an IItemSourceHost that returns a
            // non-null source; otherwise ShowMapContent is false.
            if (helper is IItemSourceHost mapHelper)
            {
                var mapView = mapHelper.GetItemSource();
                if (mapView != null)
                    MapContent = new MapContentViewModel(mapView, null);
            }

            foreach (var ds in Model.ReadOnlyItems)
            {
                // The initial selection follows Items membership. If ReadOnlyItems holds A and B
                // and Items holds only A, both are listed but only A is selected.
                Add(ds, Model.Items.Contains(ds));
            }

            // Subscribed after the initial items are built, and no validation is run here.
            _validate = helper as IValidatable;
            if (_validate != null)
                _validate.Validated += ValidatedHandler;
        }

        private void ValidatedHandler(IMessageLog validationResult)
        {
            // Results that are not string-keyed result sets are ignored, so items keep their
            // previous messages.
            if (validationResult is not IValidationResultSet<string> errors)
                return;

            foreach (var ds in DataSources)
                ds.UpdateMessages(errors);

            // An empty property name signals that every property changed, so bindings re-read
            // HasErrors, Errors and Completed.
            OnPropertyChanged(string.Empty);
        }

        public string Caption { get; set; }

        public string Description { get; set; }

        public string Label { get; set; }

        public string Watermark { get; set; }

        public bool AllowSelection { get; set; }

        // The catalog command browses for folders instead of files.
        public bool SelectFolders { get; set; }

        /// <summary>
        /// Computed from the items rather than from stored state, so it reflects the last messages
        /// pushed by ValidatedHandler.
        /// </summary>
        public override bool HasErrors => DataSources.Any(d => d.HasErrors);

        public bool Completed => Model.Items.Any();

        /// <summary>
        /// Each item's errors are prefixed with its path, giving for example "C:\a.gdb: some
        /// message".
        /// </summary>
        public string[] Errors => DataSources.SelectMany(d => d.Messages.GetErrors().Select(e => $"{d.DataSourcePath}: {e.Message}")).ToArray();

        internal IDataSourceDropTarget DropHandler => _handler;

        //
        // Map content
        //
        public MapContentViewModel MapContent { get; }
        public bool ShowMapContent => MapContent != null;

        private bool _inMapContent = false;
        public bool InMapContent
        {
            get => _inMapContent;
            set
            {
                // The side effects run only when the value actually changes.
                if (SetProperty(ref _inMapContent, value))
                {
                    if (_inMapContent)
                    {
                        // The add runs without being awaited; a failure is only logged by the
                        // faulted-only continuation, while the statistics value is set at once.
                        var models = MapContent.SelectedElements.Select(x => x.Model).ToArray();
                        Add(models).ContinueWith(t =>
                        {
                            Log.Error(t.Exception);
                        }, TaskContinuationOptions.OnlyOnFaulted);

                        StatisticsManager.SetValue(ComponentName, ChangedByStatisticsProperty, DataSourceChangedByType.MapContent);
                    }
                    else
                    {
                        // Turning the flag off clears the map selection by passing null.
                        MapContent.UpdateSelection(null);
                    }
                }
            }
        }

        //
        // Add DataSource
        // 
        private async Task Add(IFeatureItem[] items)
        {
            // Map elements can only be turned into sources by a host model; otherwise nothing is
            // added and nothing is validated.
            if (Model is not IItemSourceHost helper)
                return;

            var sources = await helper.AddItemsAsync(items);
            AddDataSources(sources);
        }

        //
        // Catalog Command
        // 
        public ICommand CatalogCommand
        {
            // The command is created once on first read. Cancelling the dialog returns before
            // anything is added or recorded in statistics.
            get => _catalogCommand ??= new RelayCommand2(async _ =>
            {
                var browser = new FileDialogSettings { Multiselect = true, IsFolderPicker = SelectFolders };
                if (!DialogCoordinator.Instance.ShowOpenFileDialog(this, Model.GetTitle(), browser))
                    return;

                var paths = browser.FileNames.ToArray();
                await Add(paths);
                StatisticsManager.SetValue(ComponentName, ChangedByStatisticsProperty, DataSourceChangedByType.Catalog);
            });
        }
        ICommand _catalogCommand;
         
        //
        // NewPath
        //
        public string NewPath
        {
            get => _newPath;
            set => SetProperty(ref _newPath, value);
        }
        string _newPath;

        //
        // AddPath Command
        //
        public string AddPathDescription { get; set; }
        public ICommand AddPathCommand
        {
            get
            {
                return _addPathCommand ??= new RelayCommand2(async (p) =>
                {
                    var path = p as string;
                    try
                    {
                        // A null or non-string parameter makes Trim throw, which lands in the
                        // catch and is only logged.
                        path = path.Trim();
                        await Add(path);
                        // The input box is cleared only after the add succeeds, so a failed path
                        // stays visible for correction.
                        NewPath = string.Empty;
                        StatisticsManager.SetValue(ComponentName, ChangedByStatisticsProperty, DataSourceChangedByType.Keyboard);
                    }
                    catch (Exception ex)
                    {
                        Log.Error(ex, $"Cannot add data source {path ?? string.Empty}");
                    }
                });
            }
        }
        ICommand _addPathCommand;

        //
        // Add DataSources
        //
        private async Task Add(params string[] paths)
        {
            var sources = await Model.AddPathsAsync(paths);
            AddDataSources(sources);
        }

        private void AddDataSources(IDataSource[] dataSources)
        {
            // A null array adds nothing and triggers no validation.
            if (dataSources == null)
                return;

            for (int i = 0; i < dataSources.Length; i++)
            {
                var ds = dataSources[i];
                Add(ds, true);
            }

            // Validation runs once after the whole batch rather than once per source.
            _validate?.Validate();
        }

        private void Add(IDataSource dataSource, bool selected = true)
        {
            // IsSelected is set before the handler is attached, so this assignment does not reach
            // UpdateSelection and Model.Items is not changed here.
            var vm = new SingleDataSourceViewModel(dataSource, dataSource.Identifier);
            vm.IsSelected = selected;
            var svm = vm;
            svm.PropertyChanged += DataSourceVMPropertyChangedHandler;
            DataSources.Add(svm);
        }

        //
        // Remove Command for single DataSource
        //
        public string RemoveDescription { get; set; }

        public ICommand RemoveCommand
        {
            get => _removeCommand ??= new RelayCommand2(p =>
            {
                try
                {
                    // Parameters that are not item view models are ignored.
                    if (p is SingleDataSourceViewModel vm)
                        Remove(vm);
                }
                catch (Exception ex)
                {
                    Log.Error(ex, "Cannot remove data source");
                }
            });
        }
        ICommand _removeCommand;

        private void Remove(SingleDataSourceViewModel dataSourceViewModel)
        {
            // The handler is detached first, so the item's later changes no longer reach the
            // model.
            dataSourceViewModel.PropertyChanged -= DataSourceVMPropertyChangedHandler;
            DataSources.Remove(dataSourceViewModel);
            var dataSource = dataSourceViewModel.DataSource;
            Model.Remove(dataSource);

            _validate?.Validate();
        }

        //
        // Replace DataSource with new one
        //
        private async Task Replace(SingleDataSourceViewModel dataSourceViewModel)
        {
            // The trimmed path is passed to the model, which returns the source that takes the old
            // one's place.
            var name = dataSourceViewModel.DataSourcePath.Trim();
            var dataSource = await Model.ReplaceAsync(dataSourceViewModel.DataSource, name);
            // The handler is detached during the swap, so any property change raised by the
            // assignment cannot re-enter Replace or UpdateSelection.
            dataSourceViewModel.PropertyChanged -= DataSourceVMPropertyChangedHandler;
            dataSourceViewModel.DataSource = dataSource;
            dataSourceViewModel.PropertyChanged += DataSourceVMPropertyChangedHandler;
            _validate?.Validate();
        }

        /// <summary>
        /// Only path and selection changes are acted on; every other property name falls through
        /// the switch.
        /// </summary>
        private async void DataSourceVMPropertyChangedHandler(object sender, PropertyChangedEventArgs e)
        {
            if (sender is not SingleDataSourceViewModel vm)
                return;

            switch (e.PropertyName)
            {
                case nameof(vm.DataSourcePath):
                    await Replace(vm);
                    break;

                case nameof(vm.IsSelected):
                    UpdateSelection(vm);
                    break;
            }
        }

        private void UpdateSelection(SingleDataSourceViewModel dataSourceViewModel)
        {
            var cimDataSource = dataSourceViewModel.DataSource;
            var foundInputs = Model.Items;
            if (dataSourceViewModel.IsSelected)
            {
                // The Contains check keeps a source from being added to Items twice.
                if (!foundInputs.Contains(cimDataSource))
                    Model.Items.Add(cimDataSource);
            }
            else
            {
                // Deselecting removes the source from Items, but the item stays listed so it can
                // be selected again.
                Model.Items.Remove(cimDataSource);
            }

            _validate?.Validate();
        }

        #region IDisposable Support
        private bool _disposed = false;

        public void Dispose()
        {
            // A second call does nothing, so Dispose can be called more than once.
            if (_disposed)
                return;

            if (_validate != null)
                _validate.Validated -= ValidatedHandler;

            foreach (var ds in DataSources)
                ds.PropertyChanged -= DataSourceVMPropertyChangedHandler;

            // Unhooked last, after which dropped sources no longer reach this view model.
            _handler.DataSourcesDropped -= AddDataSources;
            _disposed = true;
        }
        #endregion

        /// <summary>
        /// Paired with ComponentName when recording whether a change came from the map, the catalog
        /// or the keyboard.
        /// </summary>
        public StatisticsPropertyType ChangedByStatisticsProperty { get; set; }

        // The component whose statistics record how the data sources were changed.
        public string ComponentName { get; set; }
    }
}
