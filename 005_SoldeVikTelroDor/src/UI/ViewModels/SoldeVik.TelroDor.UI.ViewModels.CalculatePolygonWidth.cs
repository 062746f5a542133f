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
            Pages = new ParameterPageViewModel[]
            {
                new DataSourceSelectorViewModelEx(tool.InputPolygonFC, mapSource) { DataSourcePropChangedStatistics = StatisticsPropertyType.InputDataPathChangedBy },
                new SpatialReferenceSelectorViewModel(tool.OutputSpatialReference, tool.ToString()),
                new ExpressionViewModel("Sample Production Expressions", new ParameterPageViewModel[]
                {
                    new StringViewModel(tool.ExpressionParams[0]) { ReadOnly = true },
                    new StringViewModel(tool.ExpressionParams[1]) { ReadOnly = true },
                    new StringViewModel(tool.ExpressionParams[2]) { ReadOnly = true }
                })
            };
        }
    }
}
