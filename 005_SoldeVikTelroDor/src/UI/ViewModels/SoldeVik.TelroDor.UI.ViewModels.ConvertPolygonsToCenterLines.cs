using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.CenterLines;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class ConvertPolygonsToCenterLinesViewModel : ToolViewModel<ConvertPolygonsToCenterLinesTool>
    {
        public ConvertPolygonsToCenterLinesViewModel(ConvertPolygonsToCenterLinesTool tool, IMapHolder mapSource)
            : base(tool, mapSource)
        {
            Pages = new ParameterPageViewModel[]
            {
                new DataSourceSelectorViewModelEx(tool.InputPolygonFC, mapSource) { DataSourcePropChangedStatistics = StatisticsPropertyType.InputDataPathChangedBy },
                new SpatialReferenceSelectorViewModel(tool.OutputSpatialReference, tool.ToString()),
                new IdFieldsSelectorViewModel(tool.OutputID, tool.OutputIDFields?.Name)
            };
        }
    }
}
