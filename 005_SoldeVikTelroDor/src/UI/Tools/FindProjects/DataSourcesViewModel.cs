using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.UI.ViewModels.MapContent;

namespace SoldeVik.TelroDor.UI.Tools.FindProjects
{
    public sealed class DataSourcesViewModel : BaseValidationViewModel<IDataSourceCollection>, IDisposable
    {
        private readonly IDataSourceDropTarget _handler;
        private readonly IValidatable _validate;

        public bool UseIcons { get; set; } = true;

        public ObservableCollection<SingleDataSourceViewModel> DataSources { get; set; } = [];

        public DataSourcesViewModel(IDataSourceCollection helper)
            : base(helper)
        {
            _handler = new FindProjectsDropHandler(Model);
            _handler.DataSourcesDropped += AddDataSources;

            if (helper is IItemSourceHost mapHelper)
            {
                var mapView = mapHelper.MapView;
                if (mapView != null)
                    MapContent = MapContentViewModel.Create(mapView, null);
            }

            foreach (var ds in Model.DataSources)
            {
                Add(ds, Model.FoundInputs.Contains(ds));
            }

            _validate = helper as IValidatable;
            if (_validate != null)
                _validate.Validated += ValidatedHandler;
        }

        private void ValidatedHandler(IMessageLog validationResult)
        {
            if (validationResult is not IValidationResultSet<string> errors)
                return;

            foreach (var ds in DataSources)
                ds.AddErrors(errors);

            RaisePropertyChanged(string.Empty);
        }

        public string Caption { get; set; }

        public string Description { get; set; }

        public string Label { get; set; }

        public string Watermark { get; set; }

        public bool AllowSelection { get; set; }

        public override bool HasErrors => DataSources.Any(d => d.HasErrors);

        public bool Completed => Model.FoundInputs.Any();

        public string[] Errors => DataSources.SelectMany(d => d.Messages.Select(e => $"{d.Name}: {e.Message}")).ToArray();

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
                if (SetProperty(ref _inMapContent, value))
                {
                    if (_inMapContent)
                    {
                        var models = MapContent.OwnedItems.Select(x => x.Model).ToArray();
                        Add(models).ContinueWith(t =>
                        {
                            Log.Error(t.Exception);
                        }, TaskContinuationOptions.OnlyOnFaulted);

                        Statistics.Track(nameof(InMapContent), ChangedByStatisticsProperty, DataSourceChangedByType.MapContent);
                    }
                    else
                    {
                        MapContent.Unload(null);
                    }
                }
            }
        }

        //
        // Add DataSource
        // 
        private async Task Add(IFeatureItem[] items)
        {
            if (Model is not IItemSourceHost helper)
                return;

            var sources = await helper.GetCIMDataSources(items);
            AddDataSources(sources);
        }

        //
        // Catalog Command
        // 
        public ICommand CatalogCommand
        {
            get => _catalogCommand ??= new RelayCommand(async _ =>
            {
                var browser = new ItemBrowser(ItemBrowserOptions.Create(), Model.BrowseFilter, true);
                if (!browser.HasSelection)
                    return;

                var paths = browser.SelectedPaths.ToArray();
                await Add(paths);
                Statistics.Track(nameof(CatalogCommand), ChangedByStatisticsProperty, DataSourceChangedByType.Catalog);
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
                return _addPathCommand ??= new RelayCommand(async (p) =>
                {
                    var path = p as string;
                    try
                    {
                        path = path.Trim();
                        await Add(path);
                        NewPath = string.Empty;
                        Statistics.Track(nameof(AddPathCommand), ChangedByStatisticsProperty, DataSourceChangedByType.Keyboard);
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
            var sources = await Model.GetCIMDataSources(paths);
            AddDataSources(sources);
        }

        private void AddDataSources(IDataSource[] dataSources)
        {
            if (dataSources == null)
                return;

            for (int i = 0; i < dataSources.Length; i++)
            {
                var ds = dataSources[i];
                Add(ds, true);
            }

            _validate?.Validate();
        }

        private void Add(IDataSource dataSource, bool selected = true)
        {
            var vm = new SingleDataSourceViewModel(dataSource, dataSource.IsFeatureClass());
            vm.Selected = selected;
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
            get => _removeCommand ??= new RelayCommand(p =>
            {
                try
                {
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
            dataSourceViewModel.PropertyChanged -= DataSourceVMPropertyChangedHandler;
            DataSources.Remove(dataSourceViewModel);
            var dataSource = dataSourceViewModel.CIMDataSource;
            Model.MapContentRemove(dataSource);

            _validate?.Validate();
        }

        //
        // Replace DataSource with new one
        //
        private async Task Replace(SingleDataSourceViewModel dataSourceViewModel)
        {
            var name = dataSourceViewModel.Name.Trim();
            var dataSource = await Model.GetCIMDataSource(dataSourceViewModel.CIMDataSource, name);
            dataSourceViewModel.PropertyChanged -= DataSourceVMPropertyChangedHandler;
            dataSourceViewModel.Replace(dataSource);
            dataSourceViewModel.PropertyChanged += DataSourceVMPropertyChangedHandler;
            _validate?.Validate();
        }

        private async void DataSourceVMPropertyChangedHandler(object sender, PropertyChangedEventArgs e)
        {
            if (sender is not SingleDataSourceViewModel vm)
                return;

            switch (e.PropertyName)
            {
                case nameof(vm.Replace):
                    await Replace(vm);
                    break;

                case nameof(vm.Selected):
                    UpdateSelection(vm);
                    break;
            }
        }

        private void UpdateSelection(SingleDataSourceViewModel dataSourceViewModel)
        {
            var cimDataSource = dataSourceViewModel.CIMDataSource;
            var foundInputs = Model.FoundInputs;
            if (dataSourceViewModel.Selected)
            {
                if (!foundInputs.Contains(cimDataSource))
                    Model.FoundInputs.Add(cimDataSource);
            }
            else
            {
                Model.FoundInputs.Remove(cimDataSource);
            }

            _validate?.Validate();
        }

        #region IDisposable Support
        private bool _disposed = false;

        public void Dispose()
        {
            if (_disposed)
                return;

            if (_validate != null)
                _validate.Validated -= ValidatedHandler;

            foreach (var ds in DataSources)
                ds.PropertyChanged -= DataSourceVMPropertyChangedHandler;

            _handler.DataSourcesDropped -= AddDataSources;
            _disposed = true;
        }
        #endregion

        public StatisticsPropertyType ChangedByStatisticsProperty { get; set; }
    }
}
