using ArcGIS.Desktop.Framework.Contracts;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Tools.TableStatistics;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class TableStatisticsViewModel : ToolViewModel<TableStatisticsTool>
    {
        public TableStatisticsViewModel(TableStatisticsTool tool, IMapHolder mapSource)
            : base(tool, mapSource)
        {
            Parameters = new ParameterPageViewModel[]
            {
                FeatureClassSelector(tool.inputTable, mapSource).SubscribeTo(StatisticsPropertyType.InputDataPathChangedBy),
                new StepSelectorViewModel(tool.step, Tool.Statistics),
                new FieldsSelectorViewModel(tool.inputFields, false).SubscribeTo(StatisticsPropertyType.InputFieldsChangedBy),
                new FieldStatisticsViewModel(tool.statisticsDetail, false),
                new FieldPropertiesViewModel(tool.propertiesDetail, false),
            };
        }
    }
}
