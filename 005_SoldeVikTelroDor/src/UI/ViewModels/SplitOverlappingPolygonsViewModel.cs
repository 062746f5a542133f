using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.DivideOverlappingAreas;
using StatisticsPropertyType = SoldeVik.TelroDor.Tools.Statistics.StatisticsPropertyType;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class SplitOverlappingPolygonsViewModel : ToolViewModel<SplitOverlappingPolygonsTool>
    {
        public SplitOverlappingPolygonsViewModel(SplitOverlappingPolygonsTool tool, IMapHolder mapSource) : base(tool, mapSource)
        {
            this.ParameterPages = new ParameterPageViewModel[]
            {
                new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<IDataSourceCollection2>(""), mapSource, null)
                {
                    StatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy
                },
                new PathSelectorViewModel(tool.Parameters.GetValue<IDatasetSource>(""), SingletonHolder1505.GetOutputFilter(tool)),
                new IntervalViewModel(tool.Parameters.GetValue<FieldParameter>(""), tool.ConflictingRunProgram.Value)
            };
        }
    }
}
