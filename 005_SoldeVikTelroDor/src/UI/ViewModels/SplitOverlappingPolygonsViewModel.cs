/*
 * Sets up the split-overlapping-polygons dialog with three pages: input features, output features
 * and an ID field page. Parameter keys come from SplitOverlappingPolygonsTool.ParameterNames. The
 * ID field page comes from the InstanceHolder1099.CreateIdField factory call, not from a
 * constructor.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.DivideOverlappingAreas;
using StatisticsPropertyType = SoldeVik.TelroDor.Tools.Statistics.StatisticsPropertyType;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class SplitOverlappingPolygonsViewModel : ToolViewModel<SplitOverlappingPolygonsTool>
    {
        public SplitOverlappingPolygonsViewModel(SplitOverlappingPolygonsTool tool, IMapHolder mapSource) : base(tool, mapSource)
        {
            AddPages(new ParameterPageViewModel[]
            {
                new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<IDataSourceCollection2>(SplitOverlappingPolygonsTool.ParameterNames.InputFeatures), mapSource, null)
                {
                    ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy
                },
                new DataSourceSelectorViewModel(tool.Parameters.GetValue<IDatasetSource>(SplitOverlappingPolygonsTool.ParameterNames.OutputFeatures), SingletonHolder1505.GetOutputFilter(tool)),
                InstanceHolder1099.CreateIdField(tool.Parameters.GetValue<FieldParameter>(SplitOverlappingPolygonsTool.ParameterNames.IdFieldName), tool.IdField?.FieldName)
            });
        }
    }
}
