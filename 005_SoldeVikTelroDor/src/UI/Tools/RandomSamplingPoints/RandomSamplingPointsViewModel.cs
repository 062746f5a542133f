/*
 * Assembles the page sequence for the random sampling points tool and defines the sampling-type
 * page it uses. The view model's constructor looks up each parameter in the tool's parameter
 * collection by a decoded key and a requested type. It passes these parameters to six page view
 * models and adds them in one AddPages call, ending with a multiple data source selector built by
 * a helper. SamplingTypeViewModel pairs a randomization-type selector with a level selector and
 * tightens Complete, so the quasi-random option also needs a level value.
 */
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.RandomSamplingPoints;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.Tools.RandomSamplingPoints
{
    public class RandomSamplingPointsViewModel : SoldeVik.TelroDor.UI.ViewModels.ToolViewModel<SoldeVik.TelroDor.Tools.RandomSamplingPoints.RandomSamplingPointsTool>
    {
        public RandomSamplingPointsViewModel(
            SoldeVik.TelroDor.Tools.RandomSamplingPoints.RandomSamplingPointsTool tool,
            SoldeVik.TelroDor.Internal.IMapHolder mapSource)
            : base(tool, mapSource)
        {
            // Pages are created in the array order shown and added together. Every GetValue call
            // reads from InstanceHolder0969.GetParameters(tool), and its type argument names the
            // type that page expects for the parameter under that key.
            AddPages(new SoldeVik.TelroDor.UI.ViewModels.ParameterPageViewModel[]
                {
                    new SoldeVik.TelroDor.UI.ViewModels.DataSourceSelectorViewModel(
                        ProviderExtensions.GetValue<SoldeVik.TelroDor.Internal.IDatasetSource>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 58968)),
                        SingletonHolder1505.GetOutputName(tool)),
                    new ConstraintsViewModel(
                        ProviderExtensions.GetValue<EnumValueParameter<RandomInputType>>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 62136)),
                        ProviderExtensions.GetValue<SoldeVik.TelroDor.Internal.EnvelopeParameter>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 63357)),
                        ProviderExtensions.GetValue<SoldeVik.TelroDor.Internal.IDataSourceCollection2>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 60428)), mapSource),
                    new SamplingTypeViewModel(
                        ProviderExtensions.GetValue<EnumValueParameter<RandomizationType>>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 60425)),
                        ProviderExtensions.GetValue<SoldeVik.TelroDor.Internal.IRangeParameter>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 63740))),
                    new PointsNumberViewModel(
                        ProviderExtensions.GetValue<EnumValueParameter<RandomPointsNumberType>>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 58168)),
                        ProviderExtensions.GetValue<EnumValueParameter<RandomPointsNumberSource>>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 60877)),
                        ProviderExtensions.GetValue<DoubleValueParameter>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 61031)),
                        ProviderExtensions.GetValue<FieldSelector>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 59396))),
                    new MinDistanceSourceViewModel(
                        ProviderExtensions.GetValue<EnumValueParameter<ToleranceSource>>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 61667)),
                        ProviderExtensions.GetValue<LinearUnitParameter>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 63737)),
                        ProviderExtensions.GetValue<FieldSelector>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 60818)),
                        ProviderExtensions.GetValue<EnumValueParameter<Units>>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 60443))),
                    CreateDataSourcesViewModel(tool, mapSource)
                });
        }

        /// <summary>
        /// Builds the last page separately because two settings are assigned after construction.
        /// The title is copied from the primary parameter's DisplayName, and
        /// ChangedByStatisticsProperty is set to ExcludingDataPathChangedBy.
        /// </summary>
        private static SoldeVik.TelroDor.UI.ViewModels.DataSourceMultipleSelectorViewModel CreateDataSourcesViewModel(
            SoldeVik.TelroDor.Tools.RandomSamplingPoints.RandomSamplingPointsTool tool,
            SoldeVik.TelroDor.Internal.IMapHolder mapSource)
        {
            // This collection is looked up with a different key argument from the
            // IDataSourceCollection2 given to the constraints page.
            var dataSourcesViewModel = new SoldeVik.TelroDor.UI.ViewModels.DataSourceMultipleSelectorViewModel(
                ProviderExtensions.GetValue<IDataSourceCollection2>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 61211)), mapSource);
            dataSourcesViewModel.Title = dataSourcesViewModel.PrimaryParam.DisplayName;
            dataSourcesViewModel.ChangedByStatisticsProperty = StatisticsPropertyType.ExcludingDataPathChangedBy;
            return dataSourcesViewModel;
        }
    }

    /// <summary>
    /// Parameter page for a randomization type and a randomization level. Both parameters go to the
    /// base page, and each gets its own selector sub-page, type first.
    /// </summary>
    public sealed class SamplingTypeViewModel : SoldeVik.TelroDor.UI.ViewModels.ParameterPageViewModel
    {
        public SamplingTypeViewModel(EnumValueParameter<RandomizationType> randomizationTypeParameter, IParameter randomizationLevelParameter) :
            base(randomizationTypeParameter, randomizationLevelParameter)
        {
            // Kept as a typed reference so the RandomizationType property can read and write the
            // enum value directly; the base receives it only as one of its parameters.
            RandomizationTypeParameter = randomizationTypeParameter;

            RandomizationTypeViewModel = new SoldeVik.TelroDor.UI.ViewModels.EnumSelectorViewModel<RandomizationType>(randomizationTypeParameter);
            AddSubPage(RandomizationTypeViewModel);
            RandomizationLevelViewModel = new SoldeVik.TelroDor.UI.ViewModels.DistanceSelectorViewModel(randomizationLevelParameter);
            AddSubPage(RandomizationLevelViewModel);
        }

        private EnumValueParameter<RandomizationType> RandomizationTypeParameter { get; }

        public RandomizationType RandomizationType
        {
            get
            {
                return RandomizationTypeParameter.Value;
            }

            set
            {
                // The same key is passed to OnPropertyChanging and OnPropertyChanged, bracketing
                // the write to the parameter so listeners are told before and after the value
                // changes.
                OnPropertyChanging(StringResourceDecoder.Decrypt("", 63060));
                RandomizationTypeParameter.Value = value;
                OnPropertyChanged(StringResourceDecoder.Decrypt("", 63060));
            }
        }

        public SoldeVik.TelroDor.UI.ViewModels.EnumSelectorViewModel<RandomizationType> RandomizationTypeViewModel { get; }

        public SoldeVik.TelroDor.UI.ViewModels.DistanceSelectorViewModel RandomizationLevelViewModel { get; }

        /// <summary>
        /// Adds one rule on top of the base check. If the base reports incomplete, the result is
        /// false. Otherwise any type other than QUASI_RANDOM is complete, while QUASI_RANDOM needs
        /// the level selector's Value to be non-null. For example, with base complete, QUASI_RANDOM
        /// and a null Value give false, and QUASI_RANDOM with 0.5 gives true.
        /// </summary>
        public override bool Complete
        {
            get
            {
                bool result = base.Complete;

                if (result)
                {
                    RandomizationType type = RandomizationType;
                    if (type != RandomizationType.QUASI_RANDOM)
                    {
                        result = true;
                    }
                    else
                    {
                        double? d = RandomizationLevelViewModel.Value;
                        result = d.HasValue;
                    }
                }

                return result;
            }
        }
    }
}
