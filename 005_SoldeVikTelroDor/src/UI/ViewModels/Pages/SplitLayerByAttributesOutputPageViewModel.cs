/*
 * Builds the output settings page for splitting a layer by attributes. An enum parameter picks the
 * output type, and a workspace parameter holds the output storage, shown through a data source
 * selector child. The selector is made by a factory at construction, tagged with a statistics
 * property, registered as a child and disposed with the page. Error and Complete switch on the
 * output type: feature classes depend on the selector and a non-empty workspace, feature layers
 * need nothing, and other values fall back to the base. Value changes on the enum parameter are
 * relayed as OutputType notifications.
 */
using System;
using System.ComponentModel;

using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    public sealed class SplitLayerByAttributesOutputPageViewModel : 
        ParameterPageViewModel
    {
        private readonly WorkspaceParameter _outputStorageParameter;
        private readonly EnumValueParameter<SplitByAttributesOutputType> _outputTypeParameter; 
        private DataSourceSelectorViewModel _outputStorageVM;

        /// <summary>
        /// Handlers are attached to the selector itself, not stored on the page, so they receive
        /// whatever sender and arguments the selector raises with.
        /// </summary>
        public override event EventHandler<StatEventArgs> StatisticsPropertyChanged
        {
            add { OutputStorageVM.StatisticsPropertyChanged += value; }
            remove { OutputStorageVM.StatisticsPropertyChanged -= value; }
        }
        public SplitLayerByAttributesOutputPageViewModel(
            IMapSource mapSource,
            WorkspaceParameter outputStorageParameter,
            EnumValueParameter<SplitByAttributesOutputType> outputTypeParameter)
            : base(outputTypeParameter)
        {
            _outputStorageParameter = outputStorageParameter;
            _outputTypeParameter = outputTypeParameter;
            var outputStorage = eGeodatabaseSelectorFactory.CreateViewModel(OutputStorageParameter, mapSource, false, null);
            // The selector is tagged before it is registered as a child, so its statistics events
            // carry this property type from the start.
            outputStorage.DataSourceStatisticsProperty = StatisticsPropertyType.OutputDataPathChangedBy;
            OutputStorageVM = outputStorage;
            AddChildViewModel(OutputStorageVM);
            OutputTypeParameter.PropertyChanged += OutputTypeParameter_PropertyChanged;
        }

        private void OutputTypeParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // An empty or whitespace property name follows the usual "all properties changed"
            // convention, so it is also treated as a possible value change.
            if (e.PropertyName == EnumValueParameter<SplitByAttributesOutputType>.PropertyNames.Value ||
                string.IsNullOrWhiteSpace(e.PropertyName))
            {
                NotifyPropertyChanged(nameof(OutputType));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (!IsDisposed && disposing)
            {
                if (OutputStorageVM is not null)
                {
                    OutputStorageVM.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        public override string Error
        {
            get
            {
                switch (OutputType)
                {
                    case SplitByAttributesOutputType.FEATURE_CLASSES:
                        // Only this output type writes to storage, so only here does the
                        // selector's error count.
                        return PropertyError(OutputStorageVM);
                    case SplitByAttributesOutputType.FEATURE_LAYERS:
                        // Feature layers ignore the storage selector, so a bad or empty workspace
                        // gives no error.
                        return string.Empty;
                    default:
                        return base.Error;
                    }
            }
        }

        public override bool Complete
        {
            get
            {
                switch (OutputType)
                {
                    case SplitByAttributesOutputType.FEATURE_CLASSES:
                        // Both conditions must hold; for example, a valid selector with an empty
                        // workspace parameter still leaves the page incomplete.
                        return string.IsNullOrEmpty(Error) && !OutputStorageParameter.IsEmpty;
                    case SplitByAttributesOutputType.FEATURE_LAYERS:
                        return true;
                    default:
                        return base.Complete;
                }
            }
        }

        private WorkspaceParameter OutputStorageParameter
        {
            get { return _outputStorageParameter; }
        }

        private EnumValueParameter<SplitByAttributesOutputType> OutputTypeParameter
        {
            get { return _outputTypeParameter; }
        }

        public DataSourceSelectorViewModel OutputStorageVM 
        {
            get { return _outputStorageVM; }
            private set { _outputStorageVM = value; }
        }

        public SplitByAttributesOutputType OutputType
        {
            get
            {
                var outputTypeParameter = OutputTypeParameter;
                // A missing parameter reads as FEATURE_CLASSES, so Error and Complete then follow
                // the storage path.
                return (outputTypeParameter is not null) ?
                    outputTypeParameter.Value :
                    SplitByAttributesOutputType.FEATURE_CLASSES;
            }
            set
            {
                // The comparison uses the getter, so with no parameter, assigning FEATURE_CLASSES
                // returns here without writing anything.
                if (value == OutputType) return;
                VerifyPropertyMutatable(nameof(OutputType));
                SetEnumValue(OutputTypeParameter, value);
                NotifyPropertyChanged(nameof(OutputType));
            }
        }
    }
}
