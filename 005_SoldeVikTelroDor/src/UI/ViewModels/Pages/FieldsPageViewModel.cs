/*
 * Connects a field picker control to a field parameter. The constructor builds the control through
 * an overridable factory, subscribes to its selection changes and registers it as a child. Each
 * selection change is written back to the parameter: as a field list when the control allows
 * multiple selection, or as a single field name otherwise. Filter buttons, watermark texts and the
 * error text are forwarded to the control, and Dispose unsubscribes before disposing the control.
 */
using ArcGIS.Desktop.Core.Geoprocessing;
using System;
using System.Linq;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Parameters; 
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels.Pages;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    public class FieldsPageViewModel : ParameterPageViewModel
    {
        #region Private Fields

        public bool FilterOIDs { get; }
        private IToolParameter _parameter;
        private FieldsControlViewModel _fieldsControl;
        #endregion

        #region Constructors

        public FieldsPageViewModel(IToolParameter parameter, bool supportMultiselect = true, bool filterOids = false) : base(parameter)
        {
            // FilterOIDs must be set before CreateViewModel runs, because the factory passes it to
            // the control.
            FilterOIDs = filterOids;
            _parameter = parameter;
            // CreateViewModel is virtual and is called from this constructor. An override
            // therefore runs before any derived constructor body and must not depend on fields
            // that body sets.
            _fieldsControl = CreateViewModel(supportMultiselect);
            WireViewModelEvents(_fieldsControl);
            ChildViewModels.Add(_fieldsControl);
        }
        #endregion Constructors

        #region Public Fields
        private string _label;
        
        public string Label
        {
            // An explicit label wins unless it is null or empty, so setting it to an empty string
            // falls back to the parameter's label.
            get => !string.IsNullOrEmpty(_label) ? _label : _parameter.Label;
            set => SetProperty(ref _label, value);
        }

        public StatisticsPropertyType? FieldsChangedByStatisticsProperty { get => _fieldsControl.ChangedByStatisticsProperty; set => _fieldsControl.ChangedByStatisticsProperty = value; }

        protected FieldsControlViewModel ViewModel => _fieldsControl;
        #endregion Public Fields

        #region Public Boolean Properties

        /// <summary>
        /// This is fixed by the supportMultiselect value used to build the control. It decides
        /// which parameter interface the selection is written to.
        /// </summary>
        public bool IsMultiSelect => ViewModel.AllowMultiSelect;
        #endregion Public Boolean Properties

        #region Public String Properties

        public string TextFilterWatermark
        {
            get => _fieldsControl.TextFilterWatermark;
            set => _fieldsControl.TextFilterWatermark = value;
        }

        public string TextFilterDescription
        {
            get => _fieldsControl.TextFilterDescription;
            set => _fieldsControl.TextFilterDescription = value;
        }

        public bool ShowNumericFilterButton { get => _fieldsControl.ShowNumericFilterButton; set => _fieldsControl.ShowNumericFilterButton = value; }

        public bool ShowOtherFilterButton { get => _fieldsControl.ShowOtherFilterButton; set => _fieldsControl.ShowOtherFilterButton = value; }

        public bool ShowTextFilterButton { get => _fieldsControl.ShowTextFilterButton; set => _fieldsControl.ShowTextFilterButton = value; }

        public bool ShowDateFilterButton { get => _fieldsControl.ShowDateFilterButton; set => _fieldsControl.ShowDateFilterButton = value; }

        public bool ShowSelectedOnlyFilterButton { get => _fieldsControl.ShowSelectedOnlyFilterButton; set => _fieldsControl.ShowSelectedOnlyFilterButton = value; }

        public bool ShowAutoCompleteBox { get => _fieldsControl.ShowAutoCompleteBox; set => _fieldsControl.ShowAutoCompleteBox = value; }

        public override string Error => ViewModel.Error;

        public override bool Complete => !HasError && ViewModel.IsValid;
        
        public override ControlViewModelBase DataContextViewModel => ViewModel;
        #endregion

        #region Public Methods
        public string CustomTitle { get => _title; set => SetProperty(ref _title, value); }
        /// <summary>
        /// Override this to supply a derived control. The base version passes the multiselect flag,
        /// the page parameter and the OID filter setting.
        /// </summary>
        protected virtual FieldsControlViewModel CreateViewModel(bool supportMultiselect)
        {
            return new FieldsControlViewModel(supportMultiselect, Parameter, FilterOIDs);
        }

        protected override void Dispose(bool disposing)
        {
            if (!IsDisposed && disposing)
            {
                // Unwiring before disposing stops selection changes from reaching this page once
                // it is torn down.
                if (_fieldsControl != null)
                    UnwireViewModelEvents(_fieldsControl);
                _fieldsControl?.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Overrides that add subscriptions should release them in UnwireViewModelEvents, which
        /// Dispose calls with the same control.
        /// </summary>
        protected virtual void WireViewModelEvents(FieldsControlViewModel viewModel)
        {
            viewModel.SelectionChanged += ViewModel_SelectionChanged;
        }
        protected virtual void UnwireViewModelEvents(FieldsControlViewModel viewModel)
        {
            viewModel.SelectionChanged -= ViewModel_SelectionChanged;
        }

        private void ViewModel_SelectionChanged(object sender, EventArgs e)
        {
            // Select is deferred, so the sequence given to Fields is evaluated against
            // SelectedItems whenever it is enumerated. In single mode, FirstOrDefault yields null
            // when nothing is selected, which clears the field name.
            if (IsMultiSelect)
                (Parameter as IFieldsParameter).Fields = ViewModel?.SelectedItems.Select(f => f.Field);
            else
                (Parameter as FieldParameter).FieldName = ViewModel?.SelectedItems.Select(f => f.Field).FirstOrDefault();
        }
        #endregion
    }

}
