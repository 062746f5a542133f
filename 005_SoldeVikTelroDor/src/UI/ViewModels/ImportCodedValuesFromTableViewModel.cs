/*
 * Builds the parameter window for Table2CodedValuesTool. It fetches four of the tool's parameters
 * by name and wraps each in a page view model. The pages go to the ToolSimpleWindowViewModel base
 * through a single AddPages call, after the base constructor has received the same tool and map
 * source.
 */
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class ImportCodedValuesFromTableViewModel : ToolSimpleWindowViewModel
    {
        public ImportCodedValuesFromTableViewModel(IToolDefinition tool, IMapHolder mapSource)
            : base(tool, mapSource)
        {
            // The array order is the order the pages reach AddPages. Only the input table page
            // gets mapSource. The update option page is the only one with no
            // ChangedByStatisticsProperty, and it sets IsNullable to false instead.
            AddPages(new ParameterPageViewModel[]
            {
                new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<IDataSourceCollection2>(Table2CodedValuesTool.ParameterNames.InputTable), mapSource) { ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy },
                new FieldsSelectorViewModel(tool.Parameters.GetValue<IFieldParameter>(Table2CodedValuesTool.ParameterNames.CodeField)) { ChangedByStatisticsProperty = StatisticsPropertyType.CodeFieldChangedBy },
                new FieldsSelectorViewModel(tool.Parameters.GetValue<IFieldParameter>(Table2CodedValuesTool.ParameterNames.DescriptionField)) { ChangedByStatisticsProperty = StatisticsPropertyType.DescriptionFieldChangedBy },
                new EnumSelectorViewModel<DomainUpdateOption>(tool.Parameters.GetValue<EnumValueParameter<DomainUpdateOption>>(Table2CodedValuesTool.ParameterNames.UpdateOption)) { IsNullable = false },
            });
        }
    }
}
