using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class ImportDomainFromTableViewModel : ToolSimpleWindowViewModel
    {
        public ImportDomainFromTableViewModel(IToolDefinition tool, IMapHolder mapSource)
            : base(tool, mapSource)
        {
            Parameters = new ParameterPageViewModel[]
            {
                FeatureClassSelector(tool.Parameters.GetValue<IDataSourceCollection2>("inputFeatureClass"), mapSource).SubscribeTo(StatisticsPropertyType.InputDataPathChangedBy),
                new EnumSelectorViewModel<DomainType>(tool.Parameters.GetValue<EnumValueParameter<DomainType>>("domainType")).WithRequired(false).WithExpanded(false),
                new FieldsSelectorViewModel(tool.Parameters.GetValue<IFieldParameter>("valueInputField")).SubscribeTo(StatisticsPropertyType.ValueFieldChangedBy),
                new FieldsSelectorViewModel(tool.Parameters.GetValue<IFieldParameter>("descriptionInputField")).SubscribeTo(StatisticsPropertyType.DescriptionFieldChangedBy),
                new StringViewModel(tool.Parameters.GetValue<ITextParameter>("domainName")).WithRequired(true).WithTransient(true),
                new StringViewModel(tool.Parameters.GetValue<ITextParameter>("altDomainName")).WithRequired(true).WithTransient(true),
            };
        }
    }
}
