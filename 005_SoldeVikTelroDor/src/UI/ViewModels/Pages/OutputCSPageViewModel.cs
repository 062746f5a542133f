using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    /// <summary>
    /// The view model for output tab contained in editor project item panel.
    /// </summary>
    public sealed class OutputCSPageViewModel : ParameterPageViewModel
    {
        private readonly CoordinateSystemParameter _inputSR;

        private readonly EnumValueParameter<OutputCSSource> _outputCSOptionParameter;
        private readonly CoordinateSystemParameter _outputCSParameter;
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "Disposed in base classes.")]
        private readonly SpatialReferenceControlViewModel _outputCSControlVM;
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "Disposed in base classes.")]
        private readonly SpatialReferenceReadOnlyControlViewModel _outputCSReadOnlyControlVM;


        /// <summary>
        /// Construct the view model for output page.
        /// </summary>
        public OutputCSPageViewModel(IMapSource mapSource, EnumValueParameter<OutputCSSource> outputCSOptionParameter, CoordinateSystemParameter outputCSParameter) : base(outputCSOptionParameter)
        {
            _outputCSOptionParameter = outputCSOptionParameter;
            _outputCSParameter = outputCSParameter;

            _inputSR = new CoordinateSystemParameter(OutputCSParameter.Name, "", ParameterType.Required, ParameterDirection.Input);
            _inputSR.Value = null;

            _outputCSControlVM = new SpatialReferenceControlViewModel(mapSource, OutputCSParameter);
            _outputCSReadOnlyControlVM = new SpatialReferenceReadOnlyControlViewModel(_inputSR);

            AddLocalizationDependency(OutputCSControlVM);
            AddLocalizationDependency(OutputCSReadOnlyControlVM);

            OutputCSParameter.PropertyChanged += OutputCSParameter_PropertyChanged;
        }

        private void OutputCSParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // When the output CS value changes and the default option is chosen, show it in the read-only control
            if (string.IsNullOrEmpty(e.PropertyName) || string.Compare(e.PropertyName, ParameterBase.PropertyNames.Value) == 0)
            {
                if (OutputCSOptionValue != OutputCSSource.OTHER)
                {
                    OutputCSReadOnlyControlVM.SpatialReference = OutputSpatialRefValue;
                }
            }
        }


        /// <summary>
        /// The output CS option.
        /// </summary>
        private EnumValueParameter<OutputCSSource> OutputCSOptionParameter => _outputCSOptionParameter;


        /// <summary>
        /// The other CS that can be used when tool parameter is the output tab.
        /// </summary>
        private CoordinateSystemParameter OutputCSParameter => _outputCSParameter;


        /// <summary>
        /// Settings for when Other option is selected for the output mode.
        /// </summary>
        public SpatialReferenceControlViewModel OutputCSControlVM => _outputCSControlVM;

        /// <summary>
        /// Settings for when Other option is not selected for the output mode.
        /// </summary>
        public SpatialReferenceReadOnlyControlViewModel OutputCSReadOnlyControlVM => _outputCSReadOnlyControlVM;

        /// <summary>
        /// The option to use the default or other spatial reference system when tool parameter is output tab.
        /// </summary>
        public OutputCSSource OutputCSOptionValue
        {
            get
            {
                return OutputCSOptionParameter.Value;
            }
            set
            {
                NotifyPropertyChanging(nameof(OutputCSOptionValue));
                OutputCSOptionParameter.Value = value;
                NotifyPropertyChanged(nameof(OutputCSOptionValue));
            }
        }


        /// <summary>
        /// What coordinate system the output tab is currently set to.
        /// </summary>
        public ISpatialReference OutputSpatialRefValue
        {
            get
            {
                return OutputCSParameter.Value;
            }
            set
            {
                NotifyPropertyChanging(nameof(OutputSpatialRefValue));
                OutputCSParameter.Value = value;
                NotifyPropertyChanged(nameof(OutputSpatialRefValue));
            }
        }

        #region Overrides

        /// <summary>
        /// Is this page ready for execution.
        /// </summary>
        public override bool Complete
        {
            get
            {
                return (OutputCSOptionValue == OutputCSSource.OTHER ? OutputCSControlVM.Complete : OutputCSReadOnlyControlVM.Complete) && base.Complete;
            }
        }

        /// <summary>
        /// Returns the info from the settings panel.
        /// </summary>
        public override string Error
        {
            get
            {
                if (OutputCSOptionValue == OutputCSSource.OTHER)
                {
                    return OutputCSControlVM.Error;
                }
                else
                {
                    return OutputCSReadOnlyControlVM.Error;
                }
            }
        }

        #endregion Overrides
    }
}
