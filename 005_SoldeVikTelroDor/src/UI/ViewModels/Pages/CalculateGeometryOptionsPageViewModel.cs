/*
 * Builds the options page for the geometry calculation tool. It wraps four tool parameters (units
 * to use when the spatial reference is unknown, output spatial reference, output units and
 * measurement type) in child control view models and registers them with the base parameter page.
 * When the Enabled flag of either units parameter changes, the page raises a change notification
 * for the matching Enabled property and then re-validates that parameter. Each units parameter's
 * Validated result is passed to Check under its child view model's property name. Complete and
 * Error combine the base page state with the spatial reference and measurement type controls, and
 * Dispose releases all four child view models before the base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.CalculateGeometry;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Validation;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    public sealed class CalculateGeometryOptionsPageViewModel
        : ParameterPageViewModel
    {
        /// <summary>
        /// Derived from the lambda rather than written as a literal, so the property-changed
        /// handlers can compare against it; any other property change on a units parameter is
        /// ignored.
        /// </summary>
        private static readonly string EnabledParameterPropertyName =
            PropertyName<IToolParameter, bool>(p => p.Enabled);

        readonly DistanceControlViewModel _unknownSpatialRefUnitsVM;
        readonly EnumValueParameter<Units> _unknownSpatialRefUnitsParam;
        readonly CoordinateSystemParameter _outputSpatialReferenceParameter;
        readonly SpatialReferenceControlViewModel _outputSpatialReferenceControlVM;
        readonly DistanceControlViewModel _outputUnitsVM;
        readonly EnumValueParameter<Units> _outputUnitsParameter;
        readonly EnumValueParameter<MeasurementType> _measurementTypeParameter;
        readonly EnumValueControlViewModel<MeasurementType> _measurementTypeVM;

        /// <summary>
        /// All four parameters go to the base page as one array, which the base Complete and Error
        /// then draw on; the fields are assigned before the child view models are built, because
        /// the private accessors read them.
        /// </summary>
        public CalculateGeometryOptionsPageViewModel(
            IMapSource mapSource,
            EnumValueParameter<Units> unknownSpatialRefUnitsParam,
            CoordinateSystemParameter outputSpatialReferenceParameter,
            EnumValueParameter<Units> outputUnitsParameter,
            EnumValueParameter<MeasurementType> measurementTypeParameter)
            : base(new IToolParameter[] {
                unknownSpatialRefUnitsParam, outputSpatialReferenceParameter,
                outputUnitsParameter, measurementTypeParameter })
        {
            Title = CalculateGeometryViewModel.CalculateGeometryTitle;

            _unknownSpatialRefUnitsParam = unknownSpatialRefUnitsParam;
            _outputSpatialReferenceParameter = outputSpatialReferenceParameter;
            _outputUnitsParameter = outputUnitsParameter;
            _measurementTypeParameter = measurementTypeParameter;

            // The lambda passed here returns true for every input; the output units control below
            // gets the same one.
            _unknownSpatialRefUnitsVM = new DistanceControlViewModel(
                UnknownSpatialRefUnitsParameter, x => true);

            _outputUnitsVM = new DistanceControlViewModel(
                OutputUnitsParameter, x => true);

            _outputSpatialReferenceControlVM =
                new SpatialReferenceControlViewModel(mapSource,
                _outputSpatialReferenceParameter);
            // Adds this statistics property type to the spatial reference control's collection;
            // only that control gets one here.
            _outputSpatialReferenceControlVM.StatisticsGatheringProps.Add(
                StatisticsPropertyType.OutputSpatialReferenceChangedBy);

            _measurementTypeVM = new EnumValueControlViewModel<MeasurementType>(
                _measurementTypeParameter);

            // add event handlers
            OutputUnitsParameter.PropertyChanged +=
                OutputUnitsParameter_PropertyChanged;
            // Handlers are attached only after the child view models exist, since an Enabled
            // change leads to validation that reports back through Check.
            UnknownSpatialRefUnitsParameter.PropertyChanged +=
                UnknownSpatialRefUnitsParam_PropertyChanged;
            UnknownSpatialRefUnitsParameter.Validated +=
                UnknownSpatialRefUnitsParam_Validated;
            OutputUnitsParameter.Validated +=
                OutputUnitsParameter_Validated;

            // The names passed to Check in the Validated handlers are these properties' names, so
            // each result is tied to a child registered here.
            RegisterChildViewModel(UnknownSpatialRefUnitsVM);
            RegisterChildViewModel(OutputUnitsVM);
            RegisterChildViewModel(OutputSpatialReferenceControlVM);
            RegisterChildViewModel(MeasurementTypeVM);
        }

        void OutputUnitsParameter_Validated(
            IToolParameter parameter, IValidationResult validationResult)
        {
            // Make sure our IsValid bool gets the message.
            Check(nameof(OutputUnitsVM), validationResult, true);
        }

        void UnknownSpatialRefUnitsParam_Validated(
            IToolParameter parameter, IValidationResult validationResult)
        {
            // Make sure our IsValid bool gets the message.
            Check(nameof(UnknownSpatialRefUnitsVM), validationResult, true);
        }

        /// <summary>
        /// Declared async void so it can serve as an event handler. The notification is raised
        /// before validating so bindings see the new Enabled state first; a parameter turned off is
        /// not validated at all.
        /// </summary>
        async void UnknownSpatialRefUnitsParam_PropertyChanged(
            object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName != EnabledParameterPropertyName) return;

            this.NotifyPropertyChanged(nameof(UnknownSpatialRefUnitsEnabled));
            await ValidateUnknownSpatialRefUnitsValue();
        }

        async void OutputUnitsParameter_PropertyChanged(
            object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName != EnabledParameterPropertyName) return;

            this.NotifyPropertyChanged(nameof(OutputUnitsEnabled));
            await ValidateOutputUnitsValue();
        }

        public DistanceControlViewModel UnknownSpatialRefUnitsVM
        {
            get { return _unknownSpatialRefUnitsVM; }
        }

        EnumValueParameter<Units> UnknownSpatialRefUnitsParameter
        {
            get { return _unknownSpatialRefUnitsParam; }
        }

        /// <summary>
        /// Returns false when no parameter was supplied, so bindings get a value even then.
        /// </summary>
        public bool UnknownSpatialRefUnitsEnabled
        {
            get 
            {
                var parameter = UnknownSpatialRefUnitsParameter;
                if (parameter == null) return false;
                return parameter.Enabled;
            }
        }

        /// <summary>
        /// Falls back to Units.Unknown when no parameter was supplied.
        /// </summary>
        public Units UnknownSpatialRefUnitsValue
        {
            get {
                var parameter = UnknownSpatialRefUnitsParameter;
                if (parameter == null) return Units.Unknown;
                return parameter.Value;
            }
        }

        CoordinateSystemParameter OutputSpatialReferenceParameter
        {
            get { return _outputSpatialReferenceParameter; }
        }

        public SpatialReferenceControlViewModel OutputSpatialReferenceControlVM
        {
            get { return _outputSpatialReferenceControlVM; }
        }

        public DistanceControlViewModel OutputUnitsVM
        {
            get { return _outputUnitsVM; }
        }

        EnumValueParameter<Units> OutputUnitsParameter
        {
            get { return _outputUnitsParameter; }
        }

        public bool OutputUnitsEnabled
        {
            get
            {
                var parameter = OutputUnitsParameter;
                if (parameter == null) return false;
                return parameter.Enabled;
            }
        }

        public Units OutputUnitsValue
        {
            get
            {
                var parameter = OutputUnitsParameter;
                if (parameter == null) return Units.Unknown;
                return parameter.Value;
            }
        }

        EnumValueParameter<MeasurementType> MeasurementTypeParameter
        {
            get { return _measurementTypeParameter; }
        }

        public EnumValueControlViewModel<MeasurementType> MeasurementTypeVM
        {
            get { return _measurementTypeVM; }
        }

        /// <summary>
        /// Traced: base incomplete gives false. If the spatial reference parameter is enabled or
        /// null and its control is incomplete, the result is false. A disabled measurement type
        /// then gives true. Otherwise the spatial reference control's own Complete is returned, so
        /// with that parameter disabled, an incomplete control and measurement enabled, the page is
        /// still incomplete.
        /// </summary>
        public override bool Complete
        {
            get
            {
                if (!base.Complete) return false;
                // A null parameter counts as not disabled, so the control is still checked.
                var outputSpatialReferenceDisabled =
                    OutputSpatialReferenceParameter != null &&
                    !OutputSpatialReferenceParameter.Enabled;
                if (!outputSpatialReferenceDisabled &&
                    OutputSpatialReferenceControlVM != null &&
                    !OutputSpatialReferenceControlVM.Complete)
                {
                    return false;
                }
                // A disabled measurement type short-circuits to true, even when the spatial
                // reference is disabled and its control is incomplete.
                if (MeasurementTypeParameter != null &&
                    !MeasurementTypeParameter.Enabled)
                {
                    return true;
                }
                if (OutputSpatialReferenceControlVM != null)
                {
                    return OutputSpatialReferenceControlVM.Complete;
                }
                return true;
            }
        }

        public override string Error
        {
            get
            {
                // The control errors are included only when their parameter is enabled; a disabled
                // or null parameter adds null, which the filter below drops.
                var errors = new System.Collections.Generic.List<string>();
                errors.Add(base.Error);
                errors.Add(OutputSpatialReferenceParameter?.Enabled == true
                    ? OutputSpatialReferenceControlVM?.Error : null);
                errors.Add(MeasurementTypeParameter?.Enabled == true
                    ? MeasurementTypeVM?.Error : null);

                // Example: base error empty, spatial reference enabled with error "A", measurement
                // disabled gives "A". With "B" as the base error as well, the result is "B", a
                // newline, then "A".
                return string.Join(
                    Environment.NewLine,
                    errors.Where(e => !string.IsNullOrEmpty(e)));
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The IsDisposed guard stops the children from being disposed twice; base.Dispose
            // still runs on every call.
            if (!IsDisposed)
            {
                if (disposing)
                {
                    if (OutputSpatialReferenceControlVM != null)
                        OutputSpatialReferenceControlVM.Dispose();
                    if (MeasurementTypeVM != null)
                        MeasurementTypeVM.Dispose();
                    if (UnknownSpatialRefUnitsVM != null)
                        UnknownSpatialRefUnitsVM.Dispose();
                    if (OutputUnitsVM != null)
                        OutputUnitsVM.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs only when the parameter is present and enabled, so for a disabled parameter no
        /// Validated event reaches Check from this path.
        /// </summary>
        async System.Threading.Tasks.Task ValidateUnknownSpatialRefUnitsValue()
        {
            var parameter = UnknownSpatialRefUnitsParameter;
            if (parameter == null) return;
            if (!parameter.Enabled) return;

            await parameter.Validate();
        }

        /// <summary>
        /// Same guard as above for the output units parameter, so a disabled parameter is never
        /// validated here.
        /// </summary>
        async System.Threading.Tasks.Task ValidateOutputUnitsValue()
        {
            var parameter = OutputUnitsParameter;
            if (parameter == null) return;
            if (!parameter.Enabled) return;

            await parameter.Validate();
        }
    }
}
