/*
 * Wraps a data source selector child view model as a page of a parameter-driven tool. The
 * constructor chooses between two child constructors by the parameter's kind and registers the
 * child with the base. The forwarded properties, the statistics event and the error and warning
 * texts are all read from or written to that child, so the page holds no selection state of its
 * own. Dispose releases the child before the base runs its own cleanup.
 */
using System;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    public class DataSourceSelectorPageViewModel : ParameterPageViewModel
    {
        #region Private Fields

        private readonly DataSourceSelectorViewModel _dataSourceSelectorViewModel;

        #endregion

        #region Public Event

        /// <summary>
        /// Handlers are added to and removed from the child's event directly, so the page keeps no
        /// subscriber list. The readonly field makes sure add and remove reach the same child.
        /// </summary>
        public override event EventHandler<StatEventArgs> StatisticsPropertyChanged
        {
            add { _dataSourceSelectorViewModel.StatisticsPropertyChanged += value; }
            remove { _dataSourceSelectorViewModel.StatisticsPropertyChanged -= value; }
        }

        #endregion Public Event

        #region Constructors

        public DataSourceSelectorPageViewModel(IMapSource mapSource, IToolParameter toolParameter, bool forceTakeSelected = false, ITocItem tocItem = null)
            : base(toolParameter)
        {
            var inputParam = Parameter;
            var fileParameter = inputParam as IFileParameter;
            // A file parameter wins, so a parameter that implements both interfaces gets the file
            // constructor. If the parameter is neither kind, the cast yields null and that null is
            // passed to the data source constructor.
            _dataSourceSelectorViewModel = (fileParameter != null) ? new DataSourceSelectorViewModel(fileParameter) : new DataSourceSelectorViewModel(inputParam as IDataSourceParameter, mapSource, forceTakeSelected, tocItem);
            ChildViewModels.Add(_dataSourceSelectorViewModel);
        }

        #endregion Constructors

        #region Public Methods

        public StatisticsPropertyType? ChangedByStatisticsProperty { get => _dataSourceSelectorViewModel.ChangedByStatisticsProperty; set => _dataSourceSelectorViewModel.ChangedByStatisticsProperty = value; }

        public string ToolNameToGenerateDefaultPath { get => _dataSourceSelectorViewModel.ToolNameToGenerateDefaultPath; set => _dataSourceSelectorViewModel.ToolNameToGenerateDefaultPath = value; }

        public bool ShowNoRecordsWarning { get => _dataSourceSelectorViewModel.ShowNoRecordsWarning; set => _dataSourceSelectorViewModel.ShowNoRecordsWarning = value; }

        public bool ShowSelectedObjectsOption { get => _dataSourceSelectorViewModel.ShowSelectedObjectsOption; set => _dataSourceSelectorViewModel.ShowSelectedObjectsOption = value; }

        public override ControlViewModelBase DataContextViewModel => _dataSourceSelectorViewModel;

        /// <summary>
        /// Both conditions must hold: a page with no error but an invalid child selection still
        /// reports incomplete.
        /// </summary>
        public override bool Complete => !HasError && _dataSourceSelectorViewModel.IsValid;

        public override string Error => _dataSourceSelectorViewModel.Error;

        public override string Warning => _dataSourceSelectorViewModel.Warning;

        protected override void Dispose(bool disposing)
        {
            if (!IsDisposed && disposing)
                _dataSourceSelectorViewModel?.Dispose();

            base.Dispose(disposing);
        }

        public void Refresh()
        {
            // An empty property name is the INotifyPropertyChanged convention for every property,
            // so views bound to the child re-read all of their values.
            _dataSourceSelectorViewModel.NotifyPropertyChanged(string.Empty);
        }

        public async Task CheckForRequiredFields()
        {
            // When there is no child, this returns a completed task instead of throwing.
            if (_dataSourceSelectorViewModel is null)
                return;

            await _dataSourceSelectorViewModel.HasRequiredFields();
        }

        #endregion Public Methods
    }
}
