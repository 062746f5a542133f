/*
 * Presents a tool parameter page that holds one multiple data source selector and passes nearly
 * everything through to it. The constructor builds the selector from the map source and the
 * parameter, and registers it as a child of the page. The event, statistics tag, visibility flags,
 * warning, error, completeness check, initialization and refresh all read or write that same
 * instance. The selector must therefore exist before any of these members is used. The page counts
 * as complete only while it is enabled and the selector reports itself valid.
 */
using System;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    public sealed class DataSourceMultipleSelectorPageViewModel : ParameterPageViewModel
    {
        private readonly DataSourceMultipleSelectorViewModel _dataSourceMultipleSelectorViewModel;

        /// <summary>
        /// Handlers are attached straight to the selector, so the page never raises this event
        /// itself. A handler added here fires whenever the selector raises it, and removing it here
        /// detaches it from the selector.
        /// </summary>
        public override event EventHandler<StatEventArgs> StatisticsPropertyChanged
        {
            add
            {
                _dataSourceMultipleSelectorViewModel.StatisticsPropertyChanged += value;
            }
            remove
            {
                _dataSourceMultipleSelectorViewModel.StatisticsPropertyChanged -= value;
            }
        }

        public DataSourceMultipleSelectorPageViewModel(IMapSource mapSource,
                IMultipleDataSourceParameter dataSourceParameter)
                : base(dataSourceParameter)
        {
            _dataSourceMultipleSelectorViewModel = new DataSourceMultipleSelectorViewModel(mapSource, dataSourceParameter);
            Children.Add(_dataSourceMultipleSelectorViewModel);
            UseToolNameForDefaults = true;
        }

        public StatisticsPropertyType? ChangedByStatisticsProperty
        {
            get { return _dataSourceMultipleSelectorViewModel.ChangedByStatisticsProperty; }
            set { _dataSourceMultipleSelectorViewModel.ChangedByStatisticsProperty = value; }
        }

        public bool ShowUseSelection
        {
            get
            {
                // Reports true when there is no selector, and the setter then drops the value
                // instead of throwing.
                return _dataSourceMultipleSelectorViewModel?.ShowSelectedFeatures ?? true;
            }
            set
            {
                if (_dataSourceMultipleSelectorViewModel == null)
                {
                    return;
                }
                _dataSourceMultipleSelectorViewModel.ShowSelectedFeatures = value;
            }
        }

        public bool UseSelectedTocLayers
        {
            get
            {
                // Uses the same fallback as ShowUseSelection: true when there is no selector, and
                // writes are dropped.
                return _dataSourceMultipleSelectorViewModel?.UserSelectedDatasourcesOnly ?? true;
            }
            set
            {
                if (_dataSourceMultipleSelectorViewModel == null)
                {
                    return;
                }
                _dataSourceMultipleSelectorViewModel.UserSelectedDatasourcesOnly = value;
            }
        }

        public override ControlViewModelBase DataContextViewModel
        {
            get { return _dataSourceMultipleSelectorViewModel; }
        }

        public override string Warning
        {
            get
            {
                return _dataSourceMultipleSelectorViewModel.Warning;
            }
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The selector is disposed only on explicit disposal of a page not yet disposed. The
            // base call runs in every case, so its own cleanup still happens.
            if (!IsDisposed && disposing)
            {
                if (_dataSourceMultipleSelectorViewModel != null)
                {
                    _dataSourceMultipleSelectorViewModel.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        public override bool Complete
        {
            get
            {
                return IsEnabled && _dataSourceMultipleSelectorViewModel.IsValid();
            }
        }

        public override string Error
        {
            get
            {
                return _dataSourceMultipleSelectorViewModel.Error;
            }
        }

        public override async Task Initialize()
        {
            await _dataSourceMultipleSelectorViewModel.InitializeAsync();
        }

        public void Refresh()
        {
            // An empty property name asks listeners to re-read all of the selector's properties,
            // by the usual INotifyPropertyChanged convention.
            _dataSourceMultipleSelectorViewModel.NotifyPropertyChanged(string.Empty);
        }
    }
}
