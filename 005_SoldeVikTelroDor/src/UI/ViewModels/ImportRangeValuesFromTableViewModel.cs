/*
 * Builds the parameter window for Table2RangeValuesTool with two pages, an input table selector
 * and a value field selector, added in that order through AddPages on the
 * ToolSimpleWindowViewModel base.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class ImportRangeValuesFromTableViewModel : ToolSimpleWindowViewModel
    {
        public ImportRangeValuesFromTableViewModel(IToolDefinition tool, IMapHolder mapSource)
            : base(tool, mapSource)
        {
            // Both pages assign a ChangedByStatisticsProperty, and only the table selector
            // receives mapSource.
            AddPages(new ParameterPageViewModel[]
            {
                new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<IDataSourceCollection2>(Table2RangeValuesTool.ParameterNames.InputTable), mapSource) { ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy },
                new FieldsSelectorViewModel(tool.Parameters.GetValue<IFieldParameter>(Table2RangeValuesTool.ParameterNames.ValueField)) { ChangedByStatisticsProperty = StatisticsPropertyType.ValueFieldChangedBy },
            });
        }
    }
}
