using System;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.ViewModels;
using StatisticsPropertyType = SoldeVik.TelroDor.Tools.Statistics.StatisticsPropertyType;

namespace SoldeVik.TelroDor.UI.Tools.RandomSamplingPoints
{
    /// <summary>
    /// A view model for the "parameter page" which can be used for the left side pane in the "Create Random Points" or
    /// "Create Random Training Samples" tool.
    /// </summary>
    public sealed class ConstraintsViewModel : ParameterPageViewModel
    {
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="randomInputTypeParameter">Parameter for the type of constraints to create random features in.</param>
        /// <param name="extentParameter">Parameter of extent in which random features will be created.</param>
        /// <param name="referenceParameter">Reference surface feature parameter.</param>
        /// <param name="mapSource">Map source for feature selection.</param>
        public ConstraintsViewModel
        (
            EnumValueParameter<RandomInputType> randomInputTypeParameter,
            EnvelopeParameter extentParameter,
            IDataSourceCollection2 referenceParameter,
            IMapHolder mapSource
        ) : base(randomInputTypeParameter,
                 extentParameter,
                 referenceParameter)
        {
            RandomInputTypeParameter = randomInputTypeParameter;

            ExtentViewModel = new ExtentSelectorViewModel(extentParameter, mapSource);
            AddSubPage(ExtentViewModel);

            ReferenceFeaturesViewModel = new DataSourceSelectorViewModelEx(referenceParameter, mapSource, null);
            ReferenceFeaturesViewModel.ChangedByStatisticsProperty = StatisticsPropertyType.ReferenceDataPathChangedBy;
            AddSubPage(ReferenceFeaturesViewModel);
        }

        /// <summary>
        /// Gets a view model for the set point extent selector.
        /// </summary>
        public ExtentSelectorViewModel ExtentViewModel { get; }

        /// <summary>
        /// Gets a view model for the reference surface features selector.
        /// </summary>
        public DataSourceSelectorViewModelEx ReferenceFeaturesViewModel { get; }

        private EnumValueParameter<RandomInputType> RandomInputTypeParameter { get; }

        /// <summary>
        /// Step 2, form field "Input type of constraints to create random features in"
        /// </summary>
        public RandomInputType RandomInputTypeChoice
        {
            get => RandomInputTypeParameter.Value;
            set
            {
                OnPropertyChanging();
                RandomInputTypeParameter!.Value = value;
                OnPropertyChanged();
            }
        }

        public override event EventHandler<StatEventArgs> StatisticsPropertyChanged
        {
            add
            {
                ExtentViewModel.StatisticsPropertyChanged += value;
                ReferenceFeaturesViewModel.StatisticsPropertyChanged += value;
            }

            remove
            {
                ExtentViewModel.StatisticsPropertyChanged -= value;
                ReferenceFeaturesViewModel.StatisticsPropertyChanged -= value;
            }
        }

        /// <summary>
        /// Gets a bool value indicating if it is complete.
        /// </summary>
        public override bool Complete
        {
            get
            {
                if (!base.Complete)
                {
                    return false;
                }

                return RandomInputTypeParameter.Value switch
                {
                    RandomInputType.EXTENT => ExtentViewModel.Complete,
                    RandomInputType.FEATURES => ReferenceFeaturesViewModel.Complete,
                    _ => true
                };
            }
        }

        /// <summary>
        /// Gets the error message for invalid or missing configuration.
        /// </summary>
        public override string Error
        {
            get
            {
                return RandomInputTypeParameter.Value switch
                {
                    RandomInputType.EXTENT => ExtentViewModel.Error,
                    RandomInputType.FEATURES => ReferenceFeaturesViewModel.Error,
                    _ => base.Error
                };
            }
        }

        /// <summary>
        /// Gets the warning for invalid or missing configuration.
        /// </summary>
        public override string Warning
        {
            get
            {
                return RandomInputTypeParameter.Value switch
                {
                    RandomInputType.EXTENT => ExtentViewModel.Warning,
                    RandomInputType.FEATURES => ReferenceFeaturesViewModel.Warning,
                    _ => base.Warning
                };
            }
        }

        public override Task Initialize()
        {
            return ReferenceFeaturesViewModel.Initialize();
        }

        public override void InitializeStatistics()
        {
            ExtentViewModel.InitializeStatistics();
            ReferenceFeaturesViewModel.InitializeStatistics();
        }
    }
}
