using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.CalculateGeometry;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public class CalculateGeometryViewModel : ToolViewModel<CalculateGeometryTool>
    {
        public CalculateGeometryViewModel(CalculateGeometryTool tool, IMapHolder mapSource)
            : base(tool, mapSource)
        {
            Pages = new ParameterPageViewModel[]
            {
                new DataSourceSelectorViewModelEx(tool.Input_Lines, mapSource) { DataSourcePropChangedStatistics = StatisticsPropertyType.InputDataPathChangedBy },
                new GeometryPropertiesSelectorViewModel(tool.GeometryProperties, false),
                new UnitsSelectorViewModel(mapSource, tool.LinearUnit, tool.OutputCoordinateSystem, tool.AngularUnit, tool.MeasurementType)
            };
        }
    }
}
