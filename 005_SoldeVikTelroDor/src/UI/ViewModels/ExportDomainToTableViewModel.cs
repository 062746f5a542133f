/*
 * Builds a three-page dialog for exporting a domain to a table: a dataset page, a choice list over
 * domain value parameters and a text page. Each page is bound to a parameter fetched from the tool
 * through GetValue.
 */
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class ExportDomainToTableViewModel : ToolSimpleWindowViewModel
    {
        public ExportDomainToTableViewModel(IToolDefinition tool, IMapHolder mapSource) : base(tool, mapSource)
        {
            this.AddPages(new ParameterPageViewModel[]
            {
                new DataSourceSelectorViewModel(tool.Parameters.GetValue<IDatasetSource>(""), InstanceHolder01011.GetStatisticsName(tool)),
                new ParametersSelectorViewModel<DomainValueParameter>(tool.Parameters.GetValue<EnumChoiceParameter<DomainValueParameter>>(""), false),
                new StringViewModel(tool.Parameters.GetValue<ITextParameter>(""))
            });
        }
    }
}
