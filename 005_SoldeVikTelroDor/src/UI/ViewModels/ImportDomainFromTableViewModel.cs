/*
 * Builds the parameter window for Table2DomainTool by wrapping six of its parameters in page view
 * models and passing them to AddPages. It uses the same base and page types as the coded-values
 * import window, plus a DomainType selector and two free-text pages for the domain's name and
 * description.
 */
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class ImportDomainFromTableViewModel : ToolSimpleWindowViewModel
    {
        public ImportDomainFromTableViewModel(IToolDefinition tool, IMapHolder mapSource)
            : base(tool, mapSource)
        {
            // Pages are passed in this order. The DomainType page and the two StringViewModel
            // pages set no ChangedByStatisticsProperty. The value and description field pages are
            // the same FieldsSelectorViewModel type, told apart only by the parameter name and the
            // statistics property they assign.
            AddPages(new ParameterPageViewModel[]
            {
                new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<IDataSourceCollection2>(Table2DomainTool.ParameterNames.InputTable), mapSource) { ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy },
                new EnumSelectorViewModel<DomainType>(tool.Parameters.GetValue<EnumValueParameter<DomainType>>(Table2DomainTool.ParameterNames.DomainType)) { IsNullable = false },
                new FieldsSelectorViewModel(tool.Parameters.GetValue<IFieldParameter>(Table2DomainTool.ParameterNames.ValueField)) { ChangedByStatisticsProperty = StatisticsPropertyType.ValueFieldChangedBy },
                new FieldsSelectorViewModel(tool.Parameters.GetValue<IFieldParameter>(Table2DomainTool.ParameterNames.DescriptionField)) { ChangedByStatisticsProperty = StatisticsPropertyType.DescriptionFieldChangedBy },
                new StringViewModel(tool.Parameters.GetValue<ITextParameter>(Table2DomainTool.ParameterNames.DomainName)),
                new StringViewModel(tool.Parameters.GetValue<ITextParameter>(Table2DomainTool.ParameterNames.DomainDescription)),
            });
        }
    }
}
