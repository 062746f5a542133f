/*
 * Builds the output page for the near tool, which holds the output type choice plus one data
 * source selector for a feature class output and one for a table output. Both selectors get the
 * same tool name for default paths and the same statistics tag, so a path change in either one is
 * recorded the same way. The statistics event fans out to both selectors.
 */
using System;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    public class NearOutputTypePageViewModel : ParameterPageViewModel
    {
        public override event EventHandler<StatEventArgs> StatisticsPropertyChanged
        {
            add
            {
                // A handler added here is attached to both selectors, so it runs for changes in
                // either output.
                OutputFeatureClassViewModel.StatisticsPropertyChanged += value;
                OutputTableViewModel.StatisticsPropertyChanged += value;
            }
            remove
            {
                OutputFeatureClassViewModel.StatisticsPropertyChanged -= value;
                OutputTableViewModel.StatisticsPropertyChanged -= value;
            }
        }

        public NearOutputTypePageViewModel(IMapSource mapSource,
                EnumValueParameter<NearOutputType> outputTypeParameter, IDataSourceParameter outputFeatureClassParameter,
                IDataSourceParameter outputTableParameter, string toolNameToGenerateDefaultPath)
                : base(new IToolParameter[] { outputFeatureClassParameter, outputTableParameter, outputTypeParameter })
        {
            this.OutputTypeParameter = outputTypeParameter;

            // The variable is reused for the table selector below. The two properties keep the two
            // separate instances.
            var vm = new DataSourceSelectorViewModel(outputFeatureClassParameter, mapSource, false, null);
            vm.SetToolName(toolNameToGenerateDefaultPath);
            vm.ChangedByStatisticsProperty = StatisticsPropertyType.OutputDataPathChangedBy;
            this.OutputFeatureClassViewModel = vm;

            vm = new DataSourceSelectorViewModel(outputTableParameter, mapSource, false, null);
            vm.SetToolName(toolNameToGenerateDefaultPath);
            vm.ChangedByStatisticsProperty = StatisticsPropertyType.OutputDataPathChangedBy;
            this.OutputTableViewModel = vm;
        }

        private EnumValueParameter<NearOutputType> OutputTypeParameter
        {
            get;
        }

        public NearOutputType OutputType
        {
            get
            {
                return OutputTypeParameter.Value;
            }
            set
            {
                // The empty name on both calls tells bindings that every property may change, so
                // they refresh everything around the type switch.
                NotifyPropertyChanging("");
                OutputTypeParameter.Value = value;
                NotifyPropertyChanged("");
            }
        }

        public DataSourceSelectorViewModel OutputFeatureClassViewModel
        {
            get; private set;
        }

        public DataSourceSelectorViewModel OutputTableViewModel
        {
            get; private set;
        }
    }
}
