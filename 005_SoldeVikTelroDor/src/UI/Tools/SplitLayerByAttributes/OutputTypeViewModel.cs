/*
 * Backs the page that chooses whether split results are written as feature classes or feature
 * layers, and where feature classes are stored. The constructor builds a data source selector over
 * the storage parameter as a sub-page and subscribes to the output-type parameter. Changes to that
 * parameter are re-raised as OutputType or IsFeatureLayersOptionAvailable notifications until
 * Dispose unsubscribes. Error and Complete follow the current OutputType: feature classes defer to
 * the storage selector, feature layers need nothing more, and other values fall back to the base
 * page.
 */
using System;
using System.ComponentModel;
using System.Linq;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Tools.SplitLayerByAttributes
{
    public sealed class OutputTypeViewModel : ParameterPageViewModel
    {
        /// <summary>
        /// Handlers are attached to the storage selector's event rather than stored on this page,
        /// so subscribers receive the selector's statistics events.
        /// </summary>
        public override event EventHandler<StatEventArgs> StatisticsPropertyChanged
        {
            add { OutputStorageVM.StatisticsPropertyChanged += value; }
            remove { OutputStorageVM.StatisticsPropertyChanged -= value; }
        }

        public OutputTypeViewModel(
            IMapHolder mapSource,

            IDataSourceCollection2 outputStorageParameter,
            EnumValueParameter<SplitByAttributesOutputType> outputTypeParameter
        ) : base(new IParameter[] { outputTypeParameter })
        {
            OutputStorageParameter = outputStorageParameter;
            OutputTypeParameter = outputTypeParameter;

            // The selector is given OutputDataPathChangedBy as the statistics property for its
            // changes.
            OutputStorageVM = new DataSourceSelectorViewModelEx(OutputStorageParameter, mapSource, null)
            {
                ChangedByStatisticsProperty = StatisticsPropertyType.OutputDataPathChangedBy
            };
            AddSubPage(OutputStorageVM);

            OutputTypeParameter.PropertyChanged += OutputTypeParameter_PropertyChanged;
        }

        private void OutputTypeParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var propertyName = e.PropertyName;

            // A Value change, or a null or empty name meaning every property changed, refreshes
            // OutputType and returns. A Values change refreshes only the feature-layer
            // availability flag.
            if (propertyName == EnumValueParameter<SplitByAttributesOutputType>.ExpressionPropertyNames.Value
                || String.IsNullOrEmpty(propertyName))
            {
                OnPropertyChanged(nameof(OutputType));

                return;
            }

            if (propertyName == EnumValueParameter<SplitByAttributesOutputType>.ExpressionPropertyNames.Values)
            {
                OnPropertyChanged(nameof(IsFeatureLayersOptionAvailable));
            }
        }

        public override string Error
        {
            get
            {
                switch (OutputType)
                {
                    case SplitByAttributesOutputType.FEATURE_CLASSES:
                        return OutputStorageVM.Error;
                    case SplitByAttributesOutputType.FEATURE_LAYERS:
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
                        // Feature classes need a storage selection with no error and a non-empty
                        // path text.
                        if (!String.IsNullOrWhiteSpace(OutputStorageVM.Error))
                            return false;

                        return !String.IsNullOrEmpty(OutputStorageParameter.ValueAsText);
                    case SplitByAttributesOutputType.FEATURE_LAYERS:
                        return true;
                    default:
                        return base.Complete;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribing only once, and only when disposing managed state, stops the
            // parameter's event from keeping this page reachable.
            if (!IsDisposed && disposing)
            {
                OutputTypeParameter.PropertyChanged -= OutputTypeParameter_PropertyChanged;
            }
            base.Dispose(disposing);
        }

        private IDataSourceCollection2 OutputStorageParameter { get; }
        private EnumValueParameter<SplitByAttributesOutputType> OutputTypeParameter { get; }
        public DataSourceSelectorViewModelEx OutputStorageVM { get; private set; }

        public SplitByAttributesOutputType OutputType
        {
            get
            {
                var o = OutputTypeParameter?.Value;

                // A missing parameter or a null value reads as FEATURE_CLASSES, so Error and
                // Complete then apply the storage checks.
                return o ?? SplitByAttributesOutputType.FEATURE_CLASSES;
            }
            set
            {
                // Assigning the current value does nothing, so no statistic is recorded and no
                // notification is raised. Otherwise the statistic is reported with the new value
                // before the parameter changes.
                if (value == OutputType) return;
                InvokeStatisticsPropertyChanged(StatisticsPropertyType.OutputDataType, value);

                OutputTypeParameter.Value = value;
                OnPropertyChanged(nameof(OutputType));
            }
        }

        /// <summary>
        /// This is true only while the parameter's allowed Values include FEATURE_LAYERS. Bindings
        /// are told to re-read it by the Values branch of the change handler.
        /// </summary>
        public bool IsFeatureLayersOptionAvailable => OutputTypeParameter.Values.Contains(SplitByAttributesOutputType.FEATURE_LAYERS);
    }
}
