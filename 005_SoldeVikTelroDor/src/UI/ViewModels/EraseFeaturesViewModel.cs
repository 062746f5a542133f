using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.EraseFeatures;
using StatisticsPropertyType = SoldeVik.TelroDor.Tools.Statistics.StatisticsPropertyType;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class EraseFeaturesViewModel : ToolViewModel<EraseFeaturesTool>
    {
        public EraseFeaturesViewModel(EraseFeaturesTool tool, IMapHolder mapSource) : base(tool, mapSource)
        {
            
            this.ParameterPages = new ParameterPageViewModel[]
            {
                new DataSourceSelectorViewModelEx((IDataSourceCollection2)tool.Parameters.RetrieveParameter(""), mapSource, null)
                {
                    StatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy
                },
                new PathSelectorViewModel(tool.Parameters.GetValue<IDatasetSource>(""), SingletonHolder1505.GetOutputFilter(tool)),
                new DataSourceSelectorViewModelEx((IDataSourceCollection2)tool.Parameters.RetrieveParameter(""), mapSource, null)
                {
                    StatisticsProperty = StatisticsPropertyType.OverlayDataPathChangedBy
                },
                new DistanceSelectorViewModel(tool.Parameters.GetValue<IRangeParameter>(""))
                {
                    AllowNegativeValues = false
                }
            };
        }
    }
}
