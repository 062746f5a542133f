/*
 * Builds the parameter pages for the polygon width tool, looking up each parameter through the
 * tool's ParameterNames constants and binding it to an editor: an input selector that also
 * receives the map, an output selector, and three string editors over field-name parameters.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.CalculatePolygonWidth;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class CalculatePolygonWidthViewModel : ToolViewModel<CalculatePolygonWidthTool>
    {
        public CalculatePolygonWidthViewModel(CalculatePolygonWidthTool tool, IMapHolder mapSource)
            : base(tool, mapSource)
        {
            AddPages(new ParameterPageViewModel[]
            {
                new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<IDataSourceCollection2>(CalculatePolygonWidthTool.ParameterNames.InputFeatures), mapSource) { ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy },
                new DataSourceSelectorViewModel(tool.Parameters.GetValue<IDatasetSource>(CalculatePolygonWidthTool.ParameterNames.OutputFeatures), CalculatePolygonWidthTool.ToolNameToGenerateDefaultPath),
                new StringViewModel(tool.Parameters.GetValue<FieldParameter>(CalculatePolygonWidthTool.ParameterNames.WidthFieldName)),
                new StringViewModel(tool.Parameters.GetValue<FieldParameter>(CalculatePolygonWidthTool.ParameterNames.PolygonIdFieldName)),
                new StringViewModel(tool.Parameters.GetValue<FieldParameter>(CalculatePolygonWidthTool.ParameterNames.PartIdFieldName))
            });
        }
    }
}
