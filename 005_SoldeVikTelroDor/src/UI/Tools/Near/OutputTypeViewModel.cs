/*
 * A parameter page for choosing the Near output type, where the choice decides which output
 * destination must be filled in. All three parameters go to the base page. The feature class and
 * table sources each get a DataSourceSelectorViewModel, and both are added as sub-pages. Complete,
 * Error and Warning come from the selector that matches the chosen type, and statistics
 * subscriptions are forwarded to both selectors.
 */
using System;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.ViewModels;
namespace SoldeVik.TelroDor.UI.Tools.Near
{
    public class OutputTypeViewModel: ParameterPageViewModel
    {
        public OutputTypeViewModel(EnumValueParameter<NearOutputType> outputTypeParameter ,
                                   IDatasetSource outputFeatureClassParameter ,
                                   IDatasetSource outputTableParameter ,
                                   string toolName)
            : base(new IParameter[] { outputTypeParameter ,
                                      outputFeatureClassParameter ,
                                      outputTableParameter })
        {
            OutputTypeParameter = outputTypeParameter;
            
            OutputFeatureClassViewModel = new DataSourceSelectorViewModel(outputFeatureClassParameter, toolName);
            AddSubPage(OutputFeatureClassViewModel);
            OutputTableViewModel = new DataSourceSelectorViewModel(outputTableParameter, toolName);
            AddSubPage(OutputTableViewModel);
        }
        
        private EnumValueParameter<NearOutputType> OutputTypeParameter { get; }
        
        public NearOutputType OutputType
        {
            get => OutputTypeParameter.Value;
            set
            {
                // Complete depends on OutputType, so the change notifications for Complete are
                // raised around the parameter write. No notification is raised for OutputType
                // itself.
                OnPropertyChanging(nameof(Complete));
                OutputTypeParameter.Value = value;
                OnPropertyChanged(nameof(Complete));
            }
        }
        
        public DataSourceSelectorViewModel OutputFeatureClassViewModel { get; }
        
        public DataSourceSelectorViewModel OutputTableViewModel { get; }
        
        public override event EventHandler<StatEventArgs>? StatisticsPropertyChanged
        {
            // The event has no backing field. A handler added here is attached to both selectors
            // and hears statistics changes from either one, and removing it detaches it from both.
            add
            {
                OutputFeatureClassViewModel.StatisticsPropertyChanged += value;
                OutputTableViewModel.StatisticsPropertyChanged += value;
            }
            remove
            {
                OutputFeatureClassViewModel.StatisticsPropertyChanged -= value;
                OutputTableViewModel.StatisticsPropertyChanged -= value;
            }
        }
        
        /// <summary>
        /// Example: with CREATE_NEW_TABLE, the page is complete only when base.Complete and the
        /// table selector are both true, whatever the feature class selector says. For any type
        /// other than the two named ones, only base.Complete counts.
        /// </summary>
        public override bool Complete => base.Complete &&
                                         (OutputType == NearOutputType.CREATE_SPIDER_DIAGRAM
                                              ? OutputFeatureClassViewModel.Complete
                                              : OutputType == NearOutputType.CREATE_NEW_TABLE
                                                  ? OutputTableViewModel.Complete
                                                  : true);
        
        /// <summary>
        /// Error never consults base Error. With a type other than the two named ones it is an
        /// empty string, and Warning below follows the same pattern.
        /// </summary>
        public override string Error => OutputType == NearOutputType.CREATE_SPIDER_DIAGRAM
                                            ? OutputFeatureClassViewModel.Error
                                            : OutputType == NearOutputType.CREATE_NEW_TABLE
                                                ? OutputTableViewModel.Error
                                                : string.Empty;
        
        public override string Warning => OutputType == NearOutputType.CREATE_SPIDER_DIAGRAM
                                              ? OutputFeatureClassViewModel.Warning
                                              : OutputType == NearOutputType.CREATE_NEW_TABLE
                                                  ? OutputTableViewModel.Warning
                                                  : string.Empty;
    }
}
