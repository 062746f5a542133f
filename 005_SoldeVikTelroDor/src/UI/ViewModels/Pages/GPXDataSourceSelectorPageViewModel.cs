/*
 * Wraps a DataSourceSelectorViewModel as a wizard parameter page, so the page's state, errors,
 * completeness and statistics events all come from that one inner selector. The constructor builds
 * the selector from the page's parameter and makes it the data context. Initialize, Refresh and
 * Dispose pass through to the selector, and the option properties read and write it directly.
 */
using System;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    public class GPXDataSourceSelectorPageViewModel : ParameterPageViewModel
    {
        readonly DataSourceSelectorViewModel _dataSourceSelectorViewModel;

        /// <summary>
        /// Handlers are attached to the inner selector rather than stored here, so removing one
        /// must go through this page to reach the same selector.
        /// </summary>
        public override event EventHandler<StatEventArgs> StatisticsPropertyChanged
        {
            add { _dataSourceSelectorViewModel.StatisticsPropertyChanged += value;}
            remove { _dataSourceSelectorViewModel.StatisticsPropertyChanged -= value; }
        }

        public GPXDataSourceSelectorPageViewModel(IMapSource mapSource, IToolParameter toolParameter, bool forceTakeSelected = false, ITocItem tocItem = null)
            : base(toolParameter)
        {
            var parameter = Parameter;

            // The as-cast gives the selector null when the parameter is not an IFileParameter.
            _dataSourceSelectorViewModel = new DataSourceSelectorViewModel(parameter as IFileParameter);

            DataContext = _dataSourceSelectorViewModel;
        }

        public StatisticsPropertyType? ChangedByStatisticsProperty
        {
            get => _dataSourceSelectorViewModel.ChangedByStatisticsProperty;
            set => _dataSourceSelectorViewModel.ChangedByStatisticsProperty = value;
        }

        public bool ShowNoRecordsWarning
        {
            get => _dataSourceSelectorViewModel.ShowNoRecordsWarning;
            set => _dataSourceSelectorViewModel.ShowNoRecordsWarning = value;
        }

        public bool ShowSelectedObjectsOption
        {
            get => _dataSourceSelectorViewModel.ShowSelectedObjectsOption;
            set => _dataSourceSelectorViewModel.ShowSelectedObjectsOption = value;
        }

        public string ToolNameToGenerateDefaultPath
        {
            get => _dataSourceSelectorViewModel.ToolNameToGenerateDefaultPath;
            set => _dataSourceSelectorViewModel.ToolNameToGenerateDefaultPath = value;
        }


        /// <summary>
        /// True when the selector reports itself complete.
        /// </summary>
        public override bool Complete 
            => _dataSourceSelectorViewModel.Complete;

        public override ControlViewModelBase DataContextViewModel 
            => _dataSourceSelectorViewModel;

        public override string Error 
            => _dataSourceSelectorViewModel.Error;
        public override string Warning 
            => _dataSourceSelectorViewModel.Warning;

        public override async Task Initialize()
        {
            if (_dataSourceSelectorViewModel == null) return;
            await _dataSourceSelectorViewModel.Initialize();
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the selector only on the first explicit dispose, then lets the base class
            // finish.
            if (!disposed && disposing)
            {
                _dataSourceSelectorViewModel?.Dispose();
            }
            base.Dispose(disposing);
        }

        public void Refresh()
        {
            // Re-runs the selector's initialization with an empty string argument, called directly
            // rather than awaited.
            _dataSourceSelectorViewModel.Initialize(string.Empty);
        }
    }
}
