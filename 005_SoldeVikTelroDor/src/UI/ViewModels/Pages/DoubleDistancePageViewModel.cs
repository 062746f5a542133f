/*
 * Presents two numeric distance parameters on one wizard page through a single
 * DoubleDistanceControlViewModel that serves as the data context. The constructor subscribes to
 * property and dependency changes on both parameters, and each relevant change re-initializes the
 * control so it follows the parameters. Completeness is judged per parameter: each required one
 * must have a number in the control. The page title comes from the second parameter's display
 * name.
 */
using SoldeVik.TelroDor.Parameters;
using System.ComponentModel;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    public class DoubleDistancePageViewModel : ParameterPageViewModel
    {
        private readonly DoubleDistanceControlViewModel _distanceControl;

        public IToolParameter SecondaryParameter { get; }        

        public DoubleDistancePageViewModel(INumericParameter distanceParameter, INumericParameter secondaryParameter)
            : base((IToolParameter)distanceParameter, (IToolParameter)secondaryParameter)
        {
            _distanceControl = new DoubleDistanceControlViewModel(distanceParameter, secondaryParameter, null);
            SecondaryParameter = secondaryParameter;

            DataContext = _distanceControl;

            ((INumericParameter)Parameter).PropertyChanged += DistancePageViewModel_PropertyChanged;
            ((INumericParameter)Parameter).DependecyProperyChanged += DistancePageViewModel_DependentParameterChanged;
            ((INumericParameter)SecondaryParameter).PropertyChanged += DistancePageViewModel_PropertyChanged;
            ((INumericParameter)SecondaryParameter).DependecyProperyChanged += DistancePageViewModel_DependentParameterChanged;
            _title = SecondaryParameter.DisplayName;
        }

        /// <summary>
        /// Only a change in a data source parameter re-initializes the control, and other
        /// dependency changes are ignored.
        /// </summary>
        private void DistancePageViewModel_DependentParameterChanged(IToolParameter parameter)
        {
            if (parameter is IDataSourceParameter)
                _distanceControl.Initialize(string.Empty);
        }

        /// <summary>
        /// Any property change on either parameter, whatever its name, re-initializes the control.
        /// </summary>
        private void DistancePageViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            _distanceControl.Initialize(string.Empty);
        }

        public override ControlViewModelBase DataContextViewModel
        {
            get
            {
                return _distanceControl;
            }
        }

        public override string Error => _distanceControl.Error;

        public override bool Complete
        {
            get
            {
                return PrimaryComplete && SecondaryComplete;
            }
        }

        /// <summary>
        /// An optional parameter always counts as complete, while a required one needs OutputNumber
        /// set, so a required distance with no value makes Complete false.
        /// </summary>
        public bool PrimaryComplete 
            => Parameter.ParameterType != ParameterType.Required ? true : _distanceControl.OutputNumber.HasValue;

        public bool SecondaryComplete
            => SecondaryParameter.ParameterType != ParameterType.Required ? true : _distanceControl.SecondaryValue.HasValue;

        protected override void Dispose(bool disposing)
        {
            // Disposes the control once, and only on the explicit dispose path.
            if (!disposed && disposing)
            {
                ((INumericParameter)Parameter).PropertyChanged -= DistancePageViewModel_PropertyChanged;
                ((INumericParameter)Parameter).DependecyProperyChanged -= DistancePageViewModel_DependentParameterChanged;
                ((INumericParameter)SecondaryParameter).PropertyChanged -= DistancePageViewModel_PropertyChanged;
                ((INumericParameter)SecondaryParameter).DependecyProperyChanged -= DistancePageViewModel_DependentParameterChanged;
                _distanceControl?.Dispose();
            }

            base.Dispose(disposing);
        }

        public bool ShowLabel
        {
            get
            {
                return _distanceControl.ShowLabel;
            }
            set
            {
                _distanceControl.ShowLabel = value;
            }
        }

    }
}
